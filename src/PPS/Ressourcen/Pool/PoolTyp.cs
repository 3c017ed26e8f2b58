/*
 * Pool kinds: machine pool is 0, wage pool is 1.
 */
namespace PPS.Ressourcen.Pool
{
    public enum PoolTyp
    {
        MaschinenPool = 0,
        LohnPool = 1
    }
}
