// Namespace of the old WaWi library; the joined files name it only in a using.
namespace WaWiLibrary
{
}
