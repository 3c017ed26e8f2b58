/*
 * Log reasons for created, changed and deleted, numbered 1 to 3; 0 has no name.
 */
using WindowsControlLibrary;
using System.Data.SqlClient;
using WindowsControlLibrary.Logging;

namespace WindowsControlLibrary.Logging
{
    public enum LogReason { wurdeAngelegt = 1, wurdeVerändert = 2, wurdeGelöscht = 3 }
}
