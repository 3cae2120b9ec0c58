/*
 * Checks the version strings and the Module1 lookups against the shipped database and an ini file.
 * A missing row yields the caller's default, a stored value wins over the default, and ini keys
 * match in any section and in any case.
 */
using System.IO;
using BraraTo.DeviceStack;
using Xunit;

public class DatabaseTests
{
    [Fact]
    public void GetVersionReturnsTheDriverVersion()
    {
        Assert.Equal("8.94.10", SVStack.GetVersion());
    }

    [Fact]
    public void GetDeviceDatabaseVersionReadsTheAdminRow()
    {
        Assert.Equal("1.0.0", SVStack.GetDeviceDatabaseVersion());
    }

    [Fact]
    public void LookupsOfAMissingRowReturnTheirDefault()
    {
        Assert.Equal("none", Module1.LookupDbString("PVal", "Admin", "PName='NoSuchName'", 0, "none"));
        Assert.Equal(7, Module1.LookupDbInt("eapSizeBug", "DeviceClasses", "ID=999", 0, 7));
        // The default true is returned for a missing row, so a missing row is not read as false.
        Assert.True(Module1.LookupDbBool("eapSizeBug", "DeviceClasses", "ID=999", 0, true));
    }

    [Fact]
    public void IntAndBoolLookupsReadTheStoredValueOverTheDefault()
    {
        Assert.Equal(1, Module1.LookupDbInt("eapSizeBug", "DeviceClasses", "ID=41", 0, 5));
        // ID=40 yields 0 over the default 5, so a stored zero is returned as a value and not
        // treated as missing.
        Assert.Equal(0, Module1.LookupDbInt("eapSizeBug", "DeviceClasses", "ID=40", 0, 5));
        Assert.True(Module1.LookupDbBool("eapSizeBug", "DeviceClasses", "ID=41", 0, false));
        Assert.False(Module1.LookupDbBool("eapSizeBug", "DeviceClasses", "ID=40", 0, true));
    }

    [Fact]
    public void IniReadFindsTheKeyInAnySectionWhateverItsCase()
    {
        string ini = Path.GetTempFileName();
        // The line starting with ";" must be skipped. The lower-case key later on matches, and its
        // value with surrounding spaces comes back trimmed as true.
        File.WriteAllLines(ini, new[] { "[Driver]", "; AcceptNotReleasedVariants=0", "acceptnotreleasedvariants = true " });
        Assert.Equal("true", Module1.ReadIniValue(ini, "AcceptNotReleasedVariants", null));
        // A key found nowhere returns the given fallback "x".
        Assert.Equal("x", Module1.ReadIniValue(ini, "Missing", "x"));
        File.Delete(ini);
    }
}
