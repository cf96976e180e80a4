using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game's singletons and the stand-in's scene are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a clean scene, new singletons and a fresh persistent-data folder.
/// </summary>
public abstract class GameTest
{
    static string _lastDataPath;

    protected GameTest()
    {
        Host.Reset();
        if (_lastDataPath != null)
        {
            Directory.Delete(_lastDataPath, true);
        }
        _lastDataPath = Host.PersistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        foreach (Type type in new[] { typeof(PlayerData), typeof(GameSaveTool), typeof(SaveFileIndex), typeof(StockSaves),
            typeof(SelectCDManager), typeof(TutorialManager), typeof(AdsManager) })
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.NonPublic))
            {
                if (field.FieldType == type)
                {
                    field.SetValue(null, null);
                }
            }
        }
    }

    protected static string DataFile(string name)
    {
        return Path.Combine(Application.persistentDataPath, name);
    }
}
