/*
 * Checks that int, float and string values saved through ManageSave come back after the
 * preferences are read from their file again, and that absent keys read as zero or empty.
 */
using MANAGE_SAVE;
using UnityEngine;
using Xunit;

public class SaveTests : EngineTest
{
    [Fact]
    public void TheNextStartReadsBackWhatWasSaved()
    {
        ManageSave.Save("01_01", 10);
        ManageSave.Save("Volume", 0.5f);
        ManageSave.Save("LanguageSetting", "English");

        // A new start: the preferences are read again from their file.
        string file = PlayerPrefs.FilePath;
        // One load under another path comes between the saves and the reads below.
        PlayerPrefs.FilePath = file + ".other";
        ManageSave.Load_I("01_01");
        PlayerPrefs.FilePath = file;

        Assert.Equal(10, ManageSave.Load_I("01_01"));
        Assert.Equal(0.5f, ManageSave.Load_F("Volume"));
        Assert.Equal("English", ManageSave.Load_S("LanguageSetting"));
    }

    [Fact]
    public void AMissingKeyLoadsAsZeroOrEmpty()
    {
        // These keys are also saved by the other test, so each test must start with empty
        // preferences.
        Assert.Equal(0, ManageSave.Load_I("02_05"));
        Assert.Equal(0f, ManageSave.Load_F("Volume"));
        Assert.Equal("", ManageSave.Load_S("LanguageSetting"));
    }
}
