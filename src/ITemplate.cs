	/// <summary>
	/// Template contract exposing a key of type K and an Init step.
	/// </summary>
	public interface ITemplate<K>
	{
		K GetKey();
		void Init();
	}
