// Namespace of the old form library; the joined files name it only in a using.
namespace Formular
{
}
