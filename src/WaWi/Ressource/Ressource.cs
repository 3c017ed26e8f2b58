// Namespace of the WaWi resource classes; the joined files name it only in a using.
namespace WaWi.Ressource
{
}
