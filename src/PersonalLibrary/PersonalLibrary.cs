// Namespace of the old personnel library; the joined files name it only in a using.
namespace PersonalLibrary
{
}
