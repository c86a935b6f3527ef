/// <summary>
/// Plain field holders: BugDefaultModel keeps a bug's scale, speed, camera, jump and buff timing
/// values, and FoodValueModel keeps food scale, speed, camera and size.
/// </summary>
public class BugDefaultModel
{
	public float Scale;

	public float Speed;

	public float Camera;

	public float JumpSpeedMultiply;

	public float JumpSpeed;

	public float BuffSpeed;

	public float TimeStartBuff;

	public float TimeEndBuff;

	public int DieFood;

	public float TimeJumpUp;

	public float TimeJumpDown;

	public float JumpHight;
}
public class FoodValueModel
{
	public float Scale;

	public float Speed;

	public float Camera;

	public float FoodSize;
}
