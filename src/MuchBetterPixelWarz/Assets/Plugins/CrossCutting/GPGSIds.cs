/*
 * Each constant holds an ID string passed to Google Play Games calls: leaderboard_ fields name
 * leaderboards and achievement_ fields name achievements. Since they are const, their values are
 * compiled into every caller, so code that uses them must be recompiled after a value changes.
 */
using UnityEngine;

public static class GPGSIds
{
    public const string leaderboard_total_cash_collected = "LEADERBOARD_TOTAL_CASH_COLLECTED_ID";
    public const string achievement_weapon_newbie = "ACHIEVEMENT_WEAPON_NEWBIE_ID";
    public const string achievement_poor_man = "ACHIEVEMENT_POOR_MAN_ID";
    public const string achievement_massacre = "ACHIEVEMENT_MASSACRE_ID";
    public const string achievement_weapon_god = "ACHIEVEMENT_WEAPON_GOD_ID";
    public const string achievement_middle_class = "ACHIEVEMENT_MIDDLE_CLASS_ID";
    public const string achievement_killer = "ACHIEVEMENT_KILLER_ID";
    public const string leaderboard_total_enemies_killed = "LEADERBOARD_TOTAL_ENEMIES_KILLED_ID";
    public const string achievement_entrepreneur = "ACHIEVEMENT_ENTREPRENEUR_ID";
    public const string leaderboard_total_generators_destroyed = "LEADERBOARD_TOTAL_GENERATORS_DESTROYED_ID";
    public const string achievement_hitman = "ACHIEVEMENT_HITMAN_ID";
    public const string leaderboard_total_damage_taken = "LEADERBOARD_TOTAL_DAMAGE_TAKEN_ID";
    public const string achievement_weapon_expert = "ACHIEVEMENT_WEAPON_EXPERT_ID";
    public const string leaderboard_total_hostages_freed = "LEADERBOARD_TOTAL_HOSTAGES_FREED_ID";
    public const string achievement_bloodbath = "ACHIEVEMENT_BLOODBATH_ID";
    public const string leaderboard_total_oildrums_destroyed = "LEADERBOARD_TOTAL_OILDRUMS_DESTROYED_ID";
}
