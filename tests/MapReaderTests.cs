using System;
using System.IO;
using System.Linq;
using GDATA;
using UnityEngine;
using Xunit;

// The two map readers: a text map under Application.dataPath into g_Data.Field, and a QMP map file
// into its header and cells.
public class MapReaderTests : EngineTest, IDisposable
{
    readonly string m_Dir = Path.Combine(Path.GetTempPath(), "tankgame-maps-" + Guid.NewGuid());
    readonly string m_DataPath = Application.dataPath;

    public MapReaderTests() { Directory.CreateDirectory(m_Dir); }

    void IDisposable.Dispose()
    {
        Application.dataPath = m_DataPath;
        Directory.Delete(m_Dir, true);
        base.Dispose();
    }

    [Fact]
    public void LoadTextPutsEachLineOfTheFileInARowOfTheField()
    {
        Application.dataPath = m_Dir;
        File.WriteAllText(Path.Combine(m_Dir, "map.txt"), "1001\n10\r\n");
        Array.Clear(g_Data.Field, 0, g_Data.Field.Length);

        g_Data.LoadText("map.txt");

        Assert.Equal("1001", new string(new[] { g_Data.Field[0, 0], g_Data.Field[0, 1], g_Data.Field[0, 2], g_Data.Field[0, 3] }));
        Assert.Equal('\0', g_Data.Field[0, 4]);
        // A Windows line end leaves its '\r' in the row.
        Assert.Equal("10\r", new string(new[] { g_Data.Field[1, 0], g_Data.Field[1, 1], g_Data.Field[1, 2] }));
    }

    [Fact]
    public void QMPReadGivesTheHeaderThenTheCellsAndNothingForAMissingFile()
    {
        // A 3 by 2 map of one layer, one byte a cell, its cells 4 bytes past offset 162.
        byte[] file = new byte[172];
        file[0] = 3; file[2] = 2; file[8] = 1; file[9] = 0; file[160] = 4;
        for (int i = 0; i < 6; i++) file[166 + i] = (byte)(21 + i);
        string path = Path.Combine(m_Dir, "01_01.qmp");
        File.WriteAllBytes(path, file);

        Assert.Equal(new[] { 3, 2, 1, 0, 21, 22, 23, 24, 25, 26 }, QMPReader.QMPRead(path));
        Assert.Empty(QMPReader.QMPRead(Path.Combine(m_Dir, "none.qmp")));
    }

    [Fact]
    public void QMPReadTakesSizesAndTwoByteChipsAsSixteenBitNumbersLowByteFirst()
    {
        // A 256 by 1 map of one layer, two bytes a cell; its first chip is 300.
        byte[] file = new byte[166 + 512];
        file[1] = 1; file[2] = 1; file[8] = 1; file[9] = 1; file[160] = 4;
        file[166] = 300 & 255; file[167] = 300 >> 8;
        string path = Path.Combine(m_Dir, "wide.qmp");
        File.WriteAllBytes(path, file);

        int[] map = QMPReader.QMPRead(path);
        Assert.Equal(new[] { 256, 1, 1, 1, 300, 0 }, map.Take(6));
        Assert.Equal(4 + 256, map.Length);
    }
}
