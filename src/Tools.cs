using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts: dates, config paths, files, formatting and the
/// audio objects of the first scene.
/// </summary>
public static class Tools
{
    public static int Reverse(int value)
    {
        int result = 0;
        while (value != 0)
        {
            result = result * 10 + value % 10;
            value /= 10;
        }
        return result;
    }

    // Today on the device's clock.
    public static Date timeStampToTime()
    {
        DateTime now = DateTime.Now;
        return new Date(now.Year, now.Month, now.Day);
    }

    // yyyymmdd, e.g. 2026/12/14 gives 20261214.
    public static int timeStructToInt(Date date)
    {
        return date.year * 10000 + date.month * 100 + date.day;
    }

    // The Chinese table is the plain name, the English one ends in "_en".
    public static string getJsonConfigPath(string name, bool isChinese)
    {
        return "Json/" + name + (isChinese ? "" : "_en");
    }

    // isFullPath: a file on disk; else a text asset under Resources.
    public static string ReadFile(string path, bool isFullPath)
    {
        if (isFullPath)
        {
            return File.ReadAllText(path);
        }
        return Resources.Load<TextAsset>(path).text;
    }

    public static string GetStringMD(string text)
    {
        byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
        return Convert.ToHexString(hash).ToLowerInvariant();
    }

    public static void DeleteFile(string path)
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    public static AudioSystem GetAudioSystem()
    {
        return GameObject.Find("AudioSystem").GetComponent<AudioSystem>();
    }

    public static GameObject GetBackGroundMusic()
    {
        return GameObject.Find("BackGroundMusic");
    }

    // 1234567 with groups of 3 gives "1,234,567".
    public static string formatMoneyWithComma(long money, int group)
    {
        string digits = Math.Abs(money).ToString();
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < digits.Length; i++)
        {
            if (i > 0 && (digits.Length - i) % group == 0)
            {
                sb.Append(',');
            }
            sb.Append(digits[i]);
        }
        return (money < 0 ? "-" : "") + sb;
    }

    // The game's calendar has twelve months of 30 days; day 0 is 1/1.
    public static string FormateDateWithOutYear(int day)
    {
        int dayOfYear = (day % 360 + 360) % 360;
        return (dayOfYear / 30 + 1) + "/" + (dayOfYear % 30 + 1);
    }

    // The chart's date labels: the days up to today, oldest first.
    public static List<string> GetLastTwlveDayStr()
    {
        List<string> days = new List<string>();
        int today = PlayerData.GetInstance()._curTime;
        for (int i = CommonData.MAX_STOCK_SHOW_DATE - 1; i >= 0; i--)
        {
            days.Add(FormateDateWithOutYear(today - i));
        }
        return days;
    }
}
