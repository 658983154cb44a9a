namespace WelleLin
{
	/// <summary>The COM class interface of TalvedexSideRailAntiSag.</summary>
	[System.Runtime.InteropServices.ComVisible(true)]
	public interface _TalvedexSideRailAntiSag
	{
	}
}
