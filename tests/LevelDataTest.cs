using System.Collections.Generic;
using Xunit;

public class LevelDataTest : GameTest
{
    // Job 1: ReadGameConstantInfo.Start in the first scene reads every sheet of StreamingAssets/loveMachine.xls.
    [Fact]
    public void EverySheetLandsInAllDataListWithEmptyCellsAsZero()
    {
        Start();
        Run("wait 0.5");

        List<List<DataStruct>> all = ReadGameConstantInfo.allDataList;
        Assert.Equal(26, all.Count);
        // Sheet 1: a heart at level (6, 8), so column 6 of sheet row 9; level (0, 0) is an empty cell.
        Assert.Equal(3, all[1].Find(d => d.x == 6 && d.y == 8).value);
        Assert.Equal(2, all[0].Find(d => d.x == 5 && d.y == 9).value);
        Assert.Equal(0, all[1].Find(d => d.x == 0 && d.y == 0).value);
        // Every cell of the 16 x 14 data rows is listed, the header row left out.
        Assert.Equal(16 * 14, all[1].Count);
    }
}
