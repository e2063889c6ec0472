/// <summary>
/// Abstract base that keeps a model of type T with game data and a server adapter, each given a
/// default in the constructor and replaceable through virtual setters.
/// </summary>
[System.Serializable]
/// Generic base class for GameManagerComponents
/// 
/// <t> Type of model used by the Component
abstract public class GameManagerComponent<T> where T : new()
{
	protected GameManagerComponent()
	{
		GameData = new GameData();
		Model = new T();
		Server = new DefaultServer();
	}

	protected GameData GameData { get; private set; }
	protected IServerAdapter Server { get; private set; }

	public T Model;

	public event System.Action<T> OnModelChanged;

	public virtual void SetGameData (GameData data)
	{
		GameData = data;
	}

	public virtual void SetServer (IServerAdapter server)
	{
		Server = server;
	}

	public virtual void SetModel (T model)
	{
		Model = model;

		// Subscribers get the newly assigned model. Writing the public Model field directly skips
		// this event, and SetGameData and SetServer raise none.
		OnModelChanged.SafeInvoke(Model);
	}
}
