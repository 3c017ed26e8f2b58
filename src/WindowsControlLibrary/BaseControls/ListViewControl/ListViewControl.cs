// Namespace of the library's list view controls; the joined files name it only in a using.
namespace WindowsControlLibrary.BaseControls.ListViewControl
{
}
