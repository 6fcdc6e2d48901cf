/*
 * Holds the achievement identifiers as string constants, with one for each boss kill from the
 * first to the tenth and one for each net-worth milestone.
 */
using Core;

/// <summary>
/// The fields are const, so their values are inlined into calling code at compile time, and
/// changing one means rebuilding every project that uses it.
/// </summary>
public static class MobClickerGooglePlayConstants
{
	/// <summary>
	/// The boss and net-worth entries are interleaved out of order, which has no effect because
	/// code refers to them by name.
	/// </summary>
	public const string achievement_kill_10th_boss = "ACHIEVEMENT_ID_KILL_10TH_BOSS";
	public const string achievement_kill_4th_boss = "ACHIEVEMENT_ID_KILL_4TH_BOSS";
	public const string achievement_kill_2nd_boss = "ACHIEVEMENT_ID_KILL_2ND_BOSS";
	public const string achievement_reach_1m_net_worth = "ACHIEVEMENT_ID_REACH_1M_NET_WORTH";
	public const string achievement_kill_8th_boss = "ACHIEVEMENT_ID_KILL_8TH_BOSS";
	public const string achievement_kill_9th_boss = "ACHIEVEMENT_ID_KILL_9TH_BOSS";
	public const string achievement_kill_6th_boss = "ACHIEVEMENT_ID_KILL_6TH_BOSS";
	public const string achievement_kill_5th_boss = "ACHIEVEMENT_ID_KILL_5TH_BOSS";
	public const string achievement_reach_100k_net_worth = "ACHIEVEMENT_ID_REACH_100K_NET_WORTH";
	public const string achievement_reach_1t_net_worth = "ACHIEVEMENT_ID_REACH_1T_NET_WORTH";
	public const string achievement_reach_1q_net_worth = "ACHIEVEMENT_ID_REACH_1Q_NET_WORTH";
	public const string achievement_reach_1b_net_worth = "ACHIEVEMENT_ID_REACH_1B_NET_WORTH";
	public const string achievement_kill_1st_boss = "ACHIEVEMENT_ID_KILL_1ST_BOSS";
	public const string achievement_reach_1aa_net_worth = "ACHIEVEMENT_ID_REACH_1AA_NET_WORTH";
	public const string achievement_kill_3rd_boss = "ACHIEVEMENT_ID_KILL_3RD_BOSS";
	public const string achievement_kill_7th_boss = "ACHIEVEMENT_ID_KILL_7TH_BOSS";

}
