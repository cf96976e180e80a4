/*
 * Keeps one shared index of save slots, together with the language, comment, music and sound
 * settings, mirrored to a single JSON file under the persistent data path. The first GetInstance
 * call reads that file. When the file is missing, it builds defaults from the system language and
 * writes them. Either way, it then pushes the language and comment flags into GameSaveTool and has
 * that read its config. Each method that changes slots or sound settings rewrites the whole file
 * afterwards.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SaveFileIndex
{//存放改变的数据 单例模式 

    static SaveFileIndex _instance;

    /// <summary>
    /// Each key must equal its cell's fileID. ReadFileIndex and UpdateFileIndex both key cells by
    /// that ID.
    /// </summary>
    public Dictionary <int , FileCell> _fileIndex;//存放数据的fileNum字典

    /// <summary>
    /// Only grows. A new ID in UpdateFileIndex adds one, and DelFileIndex never lowers it, so
    /// deleted IDs are not handed out again.
    /// </summary>
    public int _fileIDCount;//记录JsonSaveFile的个数，此count值用来生成唯一的fileID

    public int _checkDate; //检查时间 防止 JsonSaveFile/JSON_SAVE_FILE_INDEX.json 存档，从其他版本升级而来

    /// <summary>
    /// Kept as 1 or 0 to match the file format, and turned into a bool only when handed to
    /// GameSaveTool.
    /// </summary>
    public int _isChinese = 1;

    public int _isCommented = 1;

    /// <summary>
    /// Held as bools here but written as 1 or 0 by SaveFileData and read back by comparing with 1.
    /// </summary>
    public bool _isMusicOn= true;
    public bool _isAudioOn = true;
    SaveFileIndex()
    {
        _fileIndex = new Dictionary<int, FileCell>();
        // The index file is read as soon as the instance is built. A later ReadFileIndex call
        // reads the file again in place of what was loaded.
        ReadFileIndex();
    }

    //单例模式的获取方式
    public static SaveFileIndex GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SaveFileIndex();
        }
        return _instance;
    }
    string GetIndexPath()
    {
        return Application.persistentDataPath + "/" + CommonData.JSON_SAVE_FILE_INDEX + ".json";
    }

    //===================Json文件管理=========

    /// <summary>
    /// 读取Json保存文件的数据
    /// </summary>
    public void ReadFileIndex()
    {
        string filePath = GetIndexPath();
        if (File.Exists(filePath))
        {
            // The file holds the current slots, so loading it replaces anything in memory.
            string jsonStr = Tools.ReadFile(filePath, true);

            //使用JsonUtility 把Json字符串 转换成 FileData 对象
            //JsonUtility只能转换属性不能转换方法 在构建json时 方法不会被构建
            FileData fileData = JsonUtility.FromJson<FileData>(jsonStr);
            Debug.Log("FileData:" + jsonStr);
           
            _fileIDCount = fileData.fileIDCount;
            _isChinese = fileData.isChiniese;
            _isCommented = fileData.isCommented;
            _checkDate = fileData.CheckDate;
            _isMusicOn = fileData.isMusicOn == 1;
            _isAudioOn = fileData.isAudioOn == 1;
            // Clearing first lets a repeat call replace the index instead of adding to it. A file
            // that lists the same fileID twice makes Add throw.
            _fileIndex.Clear();
            foreach (FileCell cell in fileData.data)
            {
                _fileIndex.Add(cell.fileID, cell);
            }
        }
        else
        { 
             // Unity's language names include Chinese, ChineseSimplified and ChineseTraditional,
             // and Contains matches all three.
             string language = Application.systemLanguage.ToString();
            Debug.Log("SystemLang:" + language);
            _isChinese = language.Contains("Chinese") ? 1 : 0;
            _isCommented = 0;
            _checkDate = 0;
            // Writes the defaults at once, so the next launch takes the file branch. The slot list
            // is empty and the ID counter stays 0.
            SaveFileData();
        }
        // Runs after both branches, so GameSaveTool always gets the loaded or default flags before
        // reading its config.
        GameSaveTool.GetInstance()._isChinese = _isChinese == 1;
        GameSaveTool.GetInstance()._isCommented = _isCommented == 1;
        GameSaveTool.GetInstance().ReadConfig();
    }

    /// <summary>
    /// 存储Json保存文件的数据
    /// </summary>
    public void SaveFileData()
    {
        FileData fileData = new FileData
        {
            data = new List<FileCell>(),
            fileIDCount = _fileIDCount,
            isChiniese = _isChinese,
            isCommented = _isCommented,
            CheckDate= _checkDate,
            isMusicOn= _isMusicOn?1:0,
            isAudioOn= _isAudioOn?1:0,
        };
        // The file order follows dictionary enumeration. This does not matter, because reading the
        // file rebuilds the index by ID.
        foreach (KeyValuePair<int, FileCell> item in _fileIndex)
        {
            fileData.data.Add(item.Value);
        }
        //序列化 转化为json字符串
        string path = GetIndexPath();

        string jsonStr = JsonUtility.ToJson(fileData,true);
        // WriteAllText overwrites the whole file each time. No partial update is made.
        File.WriteAllText(path, jsonStr);
    }

    public string GetSavedMD(int fileID)
    {
        // An unknown ID throws KeyNotFoundException here, while GetLastPlayTime returns 1 for one.
        return _fileIndex[fileID].md;
    }

    /// <summary>
    /// 存储局内进行的游戏数据 到save文件 。 
    /// //创建新存档时 SaveFileIndex._fileIDCount 自增 fileCell 加入到 _fileIndex字典
    //游戏中其他时候 修改 fileCell 加入到 _fileIndex字典
    //退到主菜单 存入_fileIndex到Json文件中 
    /// </summary>
    public void UpdateFileIndex(FileCell info)
    {
        // An existing ID is replaced without touching the counter. Example: with the counter at 3,
        // a cell with a new ID adds an entry and the counter becomes 4.
        if (_fileIndex.ContainsKey(info.fileID))
        {
            _fileIndex[info.fileID] = info;
        }
        else
        {
            _fileIndex.Add(info.fileID, info);// 新建时加入global index file
            _fileIDCount++;
        }
        SaveFileData();
    }

    public void DelFileIndex(int fileID)
    {
        if (!_fileIndex.ContainsKey(fileID))
            return;
        _fileIndex.Remove(fileID);
        // The slot file name is the save-file prefix followed by the ID. For example, slot 2 is
        // the prefix plus "2.json" in the persistent data path.
        string path = Application.persistentDataPath + "/" + CommonData.JSON_SAVE_FILE + fileID + ".json";
        Tools.DeleteFile(path);
        SaveFileData();
    }


    public void SetMusicAble(bool isMusicOn)
    {
        _isMusicOn = isMusicOn;
        SaveFileData();
        // The setting is saved before the mute is applied, and muted is the opposite of the flag.
        Tools.GetBackGroundMusic().GetComponent<AudioSource>().mute=!isMusicOn;

    }
    public void SetAudioAble(bool isAudioOn)
    {
        _isAudioOn = isAudioOn;
        SaveFileData();
        Tools.GetAudioSystem().GetComponent<AudioSource>().mute=!isAudioOn;
    }

    /// <summary>
    /// An ID missing from the index yields 1 instead of throwing.
    /// </summary>
    public int GetLastPlayTime(int fileID)
    {
        if (!_fileIndex.ContainsKey(fileID))
            return 1;
        return _fileIndex[fileID].lastPlayTime;
    }
}
