// The save list of SelectCDManager is cast by index, so the order of CareerType is fixed.
public enum CareerType
{
    WorkType,
    HomeType,
    VehicleType,
    RelateType,
    DietType,
    LessonType,
}

public enum ActiveType
{
    SportsAc,
    EnterAc,
    SocialAc,
}

// Stored as an int in the save index.
public enum LoginType
{
    Local,
}

public enum NoticeType
{
}
