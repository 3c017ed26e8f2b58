// Namespace of the library's base controls; the joined files name it only in a using.
namespace WindowsControlLibrary.BaseControls
{
}
