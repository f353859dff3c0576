namespace AnimationOrTween
{
	/// <summary>
	/// Tween completion behaviour for switching disable or not.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Signs mirror Direction: -1 reverse, 1 forward, 0 neither.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
