/// <summary>
/// Share and follow targets of the gold event, in the order of its buttons.
/// </summary>
public enum SnsType
{
	TWITTER = 0,
	FACEBOOK,
	KAKAO_STORY,
	FACEBOOK_FOLLOW,
	TWITTER_FOLLOW
}
