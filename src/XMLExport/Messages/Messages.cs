// Namespace of the XML export's messages; the joined files name it only in a using.
namespace XMLExport.Messages
{
}
