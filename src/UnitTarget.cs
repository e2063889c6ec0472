/// <summary>
/// Pairs a target UnitController with a DestructibleColliderType, both set once through the
/// constructor.
/// </summary>
public class UnitTarget
{
	public UnitController unitController
	{
		get;
		private set;
	}

	public DestructibleColliderType colliderType
	{
		get;
		private set;
	}

	public UnitTarget(UnitController target, DestructibleColliderType colliderType)
	{
		this.unitController = target;
		this.colliderType = colliderType;
	}
}
