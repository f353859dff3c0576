namespace AnimationOrTween
{
	/// <summary>
	/// Animation enable condition for switching enabledness
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Zero leaves the target's enabled state untouched.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
	}
}
