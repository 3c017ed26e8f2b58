// Namespace of the program's error handling; the joined files name it only in a using.
namespace Fenvito.Error
{
}
