namespace ScannerDataViewer.DataLoaders
{
	/// <summary>
	/// A text shown for samples from LowerBound to UpperBound inclusive.
	/// </summary>
	public class HybridParameter
	{
		public string Description { get; set; }

		public int LowerBound { get; set; }

		public int UpperBound { get; set; }
	}
}
