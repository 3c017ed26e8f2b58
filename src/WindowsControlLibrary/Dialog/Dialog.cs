// Namespace of the library's dialogs; the joined files name it only in a using.
namespace WindowsControlLibrary.Dialog
{
}
