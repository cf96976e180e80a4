/*
 * Tracks a selection cooldown counter for six CareerType values through one shared instance.
 * SetSelectCoolDown puts a type's counter at 90, and each CoolDown call lowers every positive
 * counter by one. A type can be selected again once its counter reaches zero or below. For save
 * files the counters round-trip through a plain list of ints, indexed by each enum's numeric
 * value.
 */
using System.Collections.Generic;
public class SelectCDManager
{
    static SelectCDManager _instance;

    Dictionary<CareerType, int> _countDownDict = new Dictionary<CareerType, int>(); // CD计时级 

    SelectCDManager()
    {
        _countDownDict.Add(CareerType.WorkType, 0);
        _countDownDict.Add(CareerType.HomeType, 0);
        _countDownDict.Add(CareerType.VehicleType, 0);
        _countDownDict.Add(CareerType.RelateType, 0);
        _countDownDict.Add(CareerType.DietType, 0);
        _countDownDict.Add(CareerType.LessonType, 0);
    }

    public static SelectCDManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new SelectCDManager();
        }
        return _instance;
    }

    /// <summary>
    /// Item i goes to (CareerType)i. A shorter list leaves the later counters unchanged, and
    /// assigning through the indexer adds any key that is missing.
    /// </summary>
    public void StartWithSaveFile(List<int> vs)
    {
        for (int i = 0; i < vs.Count; i++)
        {
            _countDownDict[(CareerType)i] = vs[i];
        }
    }

    public List<int> GetSaveFile()
    {
        List<int> res = new List<int>();
        // Reads enum values 0 through 5. The constructor's six types must have exactly those
        // numbers, or the lookup throws.
        for (int i = 0; i <= 5; i++)
        {
            res.Add(_countDownDict[(CareerType)i]);
        }
        return res;
    }

    public void ResetCoolDown()
    {
        CoolDown(true);
    }

    public bool IsSelectCoolDown(CareerType type)
    {
        if (_countDownDict.ContainsKey(type))
        {
            return _countDownDict[type]<=0;
        }
        // A type the dictionary does not hold is reported as not ready.
        return false;
    }

    public void CoolDown(bool isZero=false)
    {
        // Keys are gathered first because changing a dictionary while enumerating it breaks the
        // enumerator. Counters at zero or below are left untouched.
        List<CareerType> toZero = new List<CareerType>();
        foreach(KeyValuePair<CareerType,int> item in _countDownDict)
        {
            if(item.Value > 0)
            {
                toZero.Add(item.Key);
            }
        }
        foreach (CareerType t in toZero)
        {
            if (isZero)
            {
                _countDownDict[t] = 0;
            }
            else
            {
                _countDownDict[t]--;
            }
        }
    }
    public void SetSelectCoolDown(CareerType type)
    {
        if (_countDownDict.ContainsKey(type))
        {
            _countDownDict[type] = 90; //初始化CD时间
        }
    }
}
