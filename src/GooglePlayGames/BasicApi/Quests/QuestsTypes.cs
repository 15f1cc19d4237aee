/*
 * Declares quest milestone states and the status codes returned when accepting a quest or claiming
 * a milestone.
 */
namespace GooglePlayGames.BasicApi.Quests
{
	public enum MilestoneState
	{
		/// <summary>
		/// States start at 1, so an unset value of 0 has no name.
		/// </summary>
		NotStarted = 1,
		NotCompleted = 2,
		CompletedNotClaimed = 3,
		Claimed = 4,
	}

	public enum QuestAcceptStatus
	{
		Success = 0,
		BadInput = 1,
		InternalError = 2,
		NotAuthorized = 3,
		Timeout = 4,
		QuestNoLongerAvailable = 5,
		QuestNotStarted = 6,
	}

	public enum QuestClaimMilestoneStatus
	{
		Success = 0,
		BadInput = 1,
		InternalError = 2,
		NotAuthorized = 3,
		Timeout = 4,
		MilestoneAlreadyClaimed = 5,
		MilestoneClaimFailed = 6,
	}
}
