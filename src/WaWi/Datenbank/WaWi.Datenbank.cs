// Namespace of the old WaWi database classes; the joined files name it only in a using.
namespace WaWi.Datenbank
{
}
