using System;
using Xunit;

[Collection("InProcessGame")]
public class SaveGameTests
{
    // The save game: the start loads the save (a new SaveGameData where none exists) and writes it under
    // Application.persistentDataPath; a value changed and saved with SaveGameManager.SaveGame is what the next start reads.
    [Fact]
    public void A_changed_value_is_saved_and_read_back_at_the_next_start()
    {
        if (Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") == null)
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", HostRun.NewDataPath());
        var dir = UnityEngine.Application.persistentDataPath;
        System.IO.File.Delete(System.IO.Path.Combine(dir, "SaveGameData"));
        var first = HostRun.Run("wait 3\n", dir);
        Assert.True(first.Has("No game saved!"), first.Log);

        SaveGameManager.LoadSaveGame();
        SaveGameManager.SaveDataGame.BitCoin = 4321;
        SaveGameManager.SaveGame();

        var second = HostRun.Run("wait 3\n", dir);
        Assert.False(second.Has("No game saved!"), second.Log);
        Assert.Equal(4321, second.Save().BitCoin);
    }
}
