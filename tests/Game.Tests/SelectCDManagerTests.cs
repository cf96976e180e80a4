/*
 * Checks that a career selection cool-down is recorded, shows 89 in the HomeType slot after one
 * day, and is restored from save slot 1 after a reset.
 */
using System.Collections.Generic;
using Xunit;

public class SelectCDManagerTests : GameTest
{
    [Fact]
    public void CoolDownsTickAndRoundTripThroughTheSlot()
    {
        SaveFileIndex.GetInstance();
        GameSaveTool.GetInstance().ReadFileWithID(1);
        SelectCDManager cd = SelectCDManager.GetInstance();
        cd.SetSelectCoolDown(CareerType.HomeType);
        Assert.False(cd.IsSelectCoolDown(CareerType.HomeType));
        PlayerData.GetInstance().AddADay();
        // Only the HomeType entry, at index 1, holds a value; the other five stay 0.
        Assert.Equal(new List<int> { 0, 89, 0, 0, 0, 0 }, cd.GetSaveFile());

        PlayerData.GetInstance().SaveGameData();
        cd.ResetCoolDown();
        Assert.True(cd.IsSelectCoolDown(CareerType.HomeType));
        GameSaveTool.GetInstance().ReadFileWithID(1);
        Assert.Equal(89, cd.GetSaveFile()[1]);
    }
}
