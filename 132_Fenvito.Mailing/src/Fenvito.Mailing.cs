// Namespace of the program's mail classes; the joined files name it only in a using.
namespace Fenvito.Mailing
{
}
