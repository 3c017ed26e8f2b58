// Stand-in for the CI.WinForms control library: the joined files name its namespace only in a
// using and use none of its types.
namespace CI.WinForms
{
}
