namespace ObriVex.Core
{
	/// <summary>
	/// Abstract base model for other LUModels
	/// </summary>
	public abstract class LUModel
	{
		protected LUModel()
		{
		}
	}
}
