namespace PhotoDemo
{
	/// <summary>
	/// Lets a view take the path of the element to display.
	/// </summary>
	public interface ICanSetPathProperty
	{
		/// <summary>
		/// Le chemin vers l'élément à afficher
		/// </summary>
		string Path { get; set; }
	}
}
