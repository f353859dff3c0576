namespace AnimationOrTween
{
	/// <summary>
	/// Animation or tween direction.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values share their signs with DisableCondition.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
