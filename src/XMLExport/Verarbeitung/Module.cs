/*
 * Reads module names and their area (Bereich) names through the database connection of the user
 * passed to the constructor. The constructor fills Modul with one name per awmodule row.
 * SetBereiche(modul) then replaces Bereiche with the area names joined to that module, and
 * GetMetadata(area) returns that area's entry point and DLL name. Both queries put their argument
 * inside a double-quoted literal after passing it through EscapeSqlString.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using WindowsControlLibrary;
using XMLExport.Komponenten;
using XMLExport.Messages;
using System.Resources;
using CI.WinForms;
using System.Xml.Schema;

namespace XMLExport.Verarbeitung
{
    public class Module : IDatensatz, IDatabaseRow
    {

     /// <summary>
     /// One module name per awmodule row, in the order the reader returns them.
     /// </summary>
     private string[] _module;
     /// <summary>
     /// Area names of the module last passed to SetBereiche; null until that method has run with a
     /// connection.
     /// </summary>
     private string[] _bereiche;
     private bool _art;
  
	  /// <summary>
	  /// Taken from the user at construction; SetBereiche and GetMetadata check it for null before
	  /// querying.
	  /// </summary>
	  private DB_Connection dbConn;
    

		public Module(Benutzerverwaltung.User user)
		{
      this.dbConn=user.Datenbankverbindung;
     
      string sqlString = "Select m.aModulName from awmodule m";
      using(DataReaderEx reader = dbConn.getResultReaderEx(sqlString)) 
            {
                // The array is sized from the reader's row count before reading, and each Read
                // fills the next slot.
                _module = new string[reader.Rows];
          
                  int j = 0;
                  while (reader.Read())
                  {
                    _module[j] = reader.GetString(0);
                    j++;
                  }          
            }        

		}
    #region Eigenschaften
    
    public System.String[] Modul
    {
      get
      { return _module;}
    }

    
    public System.String[] Bereiche
    {
      get
      { return _bereiche;}
    }
    /// <summary>
    /// IsNew, ID and Modified throw NotSupportedException on every read.
    /// </summary>
    public bool IsNew
    {
      get
      {
        throw new System.NotSupportedException();
      }
    }

    public int ID
    {
      get
      {
        throw new System.NotSupportedException();
      }
    }

    public bool Modified
    {
      get
      {
        throw new System.NotSupportedException();
      }
    }
    public bool Art
    {
      get
      {
        return _art;
      }
      set
      {
        _art = value;
      }
    }
    
    #endregion
  


    /// <summary>
    /// Builds a new array on each call; when dbConn is null the previous Bereiche value stays in
    /// place.
    /// </summary>
    public void SetBereiche(string modul)
    {
      if(dbConn != null)
      {
        string sqlString= "Select b.aName, b.ModulID, m.ModulID, m.aModulName FROM awmodule m, awbereiche b WHERE b.ModulID = m.ModulID and "
           +"m.aModulName = \"" + EscapeSqlString(modul) + "\"";

        using(DataReaderEx reader = dbConn.getResultReaderEx(sqlString)) 
            {
                _bereiche = new string[reader.Rows];
              
                    int j = 0;
                    while (reader.Read())
                    {
                      // Writes through the Bereiche getter, which returns the array just assigned
                      // to _bereiche.
                      Bereiche[j] =reader.GetString(0);
                      
                      j++;
                    }
             }
            
      }

    }

    /// <summary>
    /// Returns a two-element array: the area's entry point and the resolved DLL name. Returns null
    /// when there is no connection.
    /// </summary>
    public string[] GetMetadata(string s)
    {
      if(dbConn != null)
      {
        string sqlString= "Select b.aEinstiegspunkt, m.aDll FROM awbereiche b, awmodule m WHERE b.ModulID = m.ModulID and " +
          "b.aName = \"" + EscapeSqlString(s) + "\"";
        IList info= dbConn.getSingleRow(sqlString);
        string[] retString = new string[2];
        retString[0] = info[0].ToString();
        // The aDll column is converted to a byte, looked up through Dlls.GetByID, and returned as
        // its string form.
        retString[1] = WindowsControlLibrary.Interface.Dlls.GetByID(Convert.ToByte(info[1])).ToString();
        return retString;
      }
      return null;
    }

    /// <summary>
    /// Doubles each backslash and then prefixes each double quote with a backslash; null is
    /// returned unchanged. For example, a"b becomes a\"b. Backslashes are doubled first, so the
    /// escapes added for quotes are not doubled again.
    /// </summary>
    private static string EscapeSqlString(string value)
    {
      if(value == null)
        return value;
      return value.Replace("\\", "\\\\").Replace("\"", "\\\"");
    }

    #region Methoden
    
    
    #region IDataSatz Interface
    public void Save()
    {
    }

    public void Delete()
    {
    }

    public void Reject()
    {
    }

    public void SetModified()
    {
    }

    #endregion


    #endregion

    
  
  }
    
}
