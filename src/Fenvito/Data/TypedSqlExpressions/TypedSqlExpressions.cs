// Namespace of the typed SQL expressions; the joined files name it only in a using.
namespace Fenvito.Data.TypedSqlExpressions
{
}
