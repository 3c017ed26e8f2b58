// Namespace of the quality module's FMEA; the joined files name it only in a using.
namespace QMModul.FMEA
{
}
