/*
 * Declares data-source choices, popup gravity, leaderboard filters and video capture enums, plus
 * an invitation callback that also says whether to accept automatically.
 */
using GooglePlayGames.BasicApi.Multiplayer;

namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly = 1,
	}

	public enum Gravity
	{
		/// <summary>
		/// These values match Android's Gravity constants rather than running in sequence.
		/// </summary>
		TOP = 48,
		BOTTOM = 80,
		LEFT = 3,
		RIGHT = 5,
		CENTER_HORIZONTAL = 1,
	}

	public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);

	public enum LeaderboardCollection
	{
		Public = 1,
		Social = 2,
	}

	public enum LeaderboardStart
	{
		TopScores = 1,
		PlayerCentered = 2,
	}

	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly = 2,
		AllTime = 3,
	}

	public enum VideoCaptureMode
	{
		/// <summary>
		/// Unknown is -1, outside the zero-based range of the known modes.
		/// </summary>
		Unknown = -1,
		File = 0,
		Stream = 1,
	}

	public enum VideoCaptureOverlayState
	{
		Unknown = -1,
		Shown = 1,
		Started = 2,
		Stopped = 3,
		Dismissed = 4,
	}

	public enum VideoQualityLevel
	{
		Unknown = -1,
		SD = 0,
		HD = 1,
		XHD = 2,
		FullHD = 3,
	}
}
