using System;
using System.Collections.Generic;
using System.Globalization;
using DortaTro.Scanner.Graphs;

namespace DortaTro.Scanner.DataDisplay
{
    /// <summary>
    /// One recorded data item: its samples and how each sample reads as text.
    /// </summary>
    public class DataItem
    {
        private readonly SortedDictionary<int, string> valueTexts;
        private readonly string[] texts;
        private readonly int decimals;

        internal DataItem(int id, string name, string units, double[] samples, SortedDictionary<int, string> valueTexts, string[] texts, int decimals)
        {
            Id = id;
            Name = name;
            Units = units;
            Samples = samples;
            this.valueTexts = valueTexts;
            this.texts = texts;
            this.decimals = decimals;
        }

        public int Id { get; private set; }

        public string Name { get; private set; }

        public string Units { get; private set; }

        public double[] Samples { get; private set; }

        /// <summary>
        /// A hybrid item's own text, else the text for the value, else the number with the item's
        /// decimals (all of them when it has none).
        /// </summary>
        public string GetText(int sampleIndex)
        {
            if (sampleIndex < 0 || sampleIndex >= Samples.Length)
            {
                return string.Empty;
            }
            double sample = Samples[sampleIndex];
            string text;
            if (texts != null && sampleIndex < texts.Length)
            {
                return texts[sampleIndex];
            }
            if (valueTexts != null && valueTexts.TryGetValue((int)sample, out text))
            {
                return text;
            }
            return sample.ToString(decimals < 0 ? "G" : "F" + decimals, CultureInfo.CurrentCulture);
        }
    }

    /// <summary>
    /// The recorded data on show: data items and data set attributes such as "Title".
    /// </summary>
    public class StaticDisplayData
    {
        private readonly List<DataItem> items = new List<DataItem>();
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>();

        public event EventHandler DataSetAttributesChanged;

        public event EventHandler DataChanged;

        public IList<DataItem> Items
        {
            get { return items.AsReadOnly(); }
        }

        public int SampleCount
        {
            get
            {
                int count = 0;
                foreach (DataItem item in items)
                {
                    count = Math.Max(count, item.Samples.Length);
                }
                return count;
            }
        }

        public string GetDataSetAttribute(string name)
        {
            string value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }

        /// <summary>
        /// Takes the items and attributes of the given data in place of this one's.
        /// </summary>
        public void AssignDataTo(StaticDisplayData data)
        {
            Clear();
            items.AddRange(data.items);
            foreach (KeyValuePair<string, string> attribute in data.attributes)
            {
                attributes[attribute.Key] = attribute.Value;
            }
        }

        public void Clear()
        {
            items.Clear();
            attributes.Clear();
        }

        /// <summary>
        /// Tells the views that the data and its attributes changed.
        /// </summary>
        public void Update()
        {
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
            if (DataSetAttributesChanged != null)
            {
                DataSetAttributesChanged(this, EventArgs.Empty);
            }
        }

        internal void Add(DataItem item)
        {
            items.Add(item);
        }

        internal void SetAttribute(string name, string value)
        {
            attributes[name] = value;
        }

        internal void SortItems()
        {
            items.Sort(delegate(DataItem first, DataItem second) { return first.Id.CompareTo(second.Id); });
        }
    }

    /// <summary>
    /// Base of the file loaders: they read a file and prepare its data items and attributes.
    /// </summary>
    public abstract class StaticDataLoader
    {
        private readonly StaticDisplayData displayData = new StaticDisplayData();

        public StaticDisplayData DisplayData
        {
            get { return displayData; }
        }

        public abstract StaticDisplayData Load(string fileName);

        protected void PrepareDataItem(int index, string name, string units, double[] samples)
        {
            displayData.Add(new DataItem(index, name, units, samples, null, null, -1));
        }

        protected void PrepareDataItem(int index, string name, string units, double[] samples, SortedDictionary<int, string> valueTexts)
        {
            displayData.Add(new DataItem(index, name, units, samples, valueTexts, null, -1));
        }

        protected void PrepareDataItem(int index, string name, string units, double[] samples, int decimals)
        {
            displayData.Add(new DataItem(index, name, units, samples, null, null, decimals));
        }

        protected void PrepareHybridDataItem(int index, string name, string units, double[] samples, string[] texts, int decimals)
        {
            displayData.Add(new DataItem(index, name, units, samples, null, texts, decimals));
        }

        protected void SetDataAttribute(string name, string value)
        {
            displayData.SetAttribute(name, value);
        }

        /// <summary>
        /// Puts the items in index order once all are read.
        /// </summary>
        protected void NotifyLoadingComplete()
        {
            displayData.SortItems();
        }
    }

    /// <summary>
    /// Shows a data item to a graph.
    /// </summary>
    public class GraphDataSourceAdaptor : IGraphDataSource
    {
        private readonly DataItem item;

        public GraphDataSourceAdaptor(DataItem item)
        {
            this.item = item;
        }

        public int DataSourceId
        {
            get { return item.Id; }
        }

        public string DataSourceName
        {
            get { return item.Name; }
        }

        public int SampleCount
        {
            get { return item.Samples.Length; }
        }

        public double GetSample(int index)
        {
            return item.Samples[index];
        }
    }
}
