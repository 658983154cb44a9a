namespace ZenreNiaSideRailAntiSag
{
    /// <summary>The COM class interface of BelraLix.ZenreNiaSideRailAntiSagNew.</summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    public interface _ZenreNiaSideRailAntiSagNew
    {
    }
}
