/*
 * Holds an optional ConversionData reference and an ordered list of labeled integer ranges. It
 * uses those ranges to turn numeric samples into text: AddHybridPid appends a range, and
 * GetHybridParameterValues gives each sample the label of its first matching range or else its
 * invariant-culture number.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace ScannerDataViewer.DataLoaders
{
	public class ExtendedDataWrapper
	{
		private readonly List<HybridParameter> hybridParameters = new List<HybridParameter>();

		private DortaTro.ScannerDataViewer.DataLoaders.ConversionData conversionData;

		public DortaTro.ScannerDataViewer.DataLoaders.ConversionData ConversionData
		{
			get { return this.conversionData; }
			set { this.conversionData = value; }
		}

		public List<HybridParameter> HybridParameters
		{
			get { return this.hybridParameters; }
		}

		public void AddHybridPid(string description, int lowerBound, int upperBound)
		{
			this.HybridParameters.Add(new HybridParameter
			{
				Description = description,
				LowerBound = lowerBound,
				UpperBound = upperBound
			});
		}

		/// <summary>
		/// Returns one string per sample. Bounds are inclusive and ranges are tried in insertion
		/// order, so an overlap resolves to the range added earliest. Example: with range 0..0
		/// labeled Off, samples {0, 2.5} give {"Off", "2.5"}, and an empty array gives an empty
		/// result.
		/// </summary>
		public string[] GetHybridParameterValues(double[] samples)
		{
			const string MessageNullParameterException = "Parameter cannot be null!";

			if (samples == null)
			{
				throw new ArgumentNullException(MessageNullParameterException);
			}

			string[] hybridParameterValues = new string[samples.Length];

			for (int i = 0; i < samples.Length; i++)
			{
				hybridParameterValues[i] = samples[i].ToString(CultureInfo.InvariantCulture);

				foreach (HybridParameter hybridParameter in this.hybridParameters)
				{
					if (samples[i] >= hybridParameter.LowerBound && samples[i] <= hybridParameter.UpperBound)
					{
						hybridParameterValues[i] = hybridParameter.Description;
						break;
					}
				}
			}

			return hybridParameterValues;
		}
	}
}
