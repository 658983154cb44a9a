namespace ASBaseLibrary.My
{
    /// <summary>The part of Visual Basic's My namespace that RulesDbAccess reads.</summary>
    internal static class MyProject
    {
        internal static readonly Microsoft.VisualBasic.Devices.Computer Computer = new Microsoft.VisualBasic.Devices.Computer();
    }
}
