/*
 * Extends the data display system with graph markers for the viewer: one trigger marker shared by
 * every data item, and one marker per break in the data. Markers are attached only when
 * CreateDataItemGraphProperties runs, so the break indexes and the trigger position must be set
 * before a data item's graph properties are created.
 */
using System;
using System.Collections.Generic;
using DortaTro.Scanner.DataDisplay;
using DortaTro.Scanner.Graphs;
using DortaTro.Scanner.Graphs.SimpleClient;
using ScannerDataViewer;

namespace DortaTro.ScannerDataViewer
{
    class ViewerDataDisplaySystem : DataDisplaySystem
	{
        SimpleGraphMarker triggerFiredPositionMarker;
        List<int> breakInDataIndexes = new List<int>();

	    public ViewerDataDisplaySystem()
		{
            // The same instance goes to every data item, so moving or hiding it here affects all
            // graphs at once.
            triggerFiredPositionMarker = new SimpleGraphMarker(GraphPropertiesOptions.Marker2,
                                                        MarkerOrientation.Negative,
                                                        0,
                                                        SharedGraphProperties as ViewerSharedGraphProperties);
		}

        public void SetTriggerFiredPosition(int triggerFiredPosition)
        {
            // A negative position hides the marker and leaves its last position unchanged.
            if (triggerFiredPosition >= 0)
            {
                triggerFiredPositionMarker.Position = triggerFiredPosition;
                triggerFiredPositionMarker.Visible = true;
            }
            else
            {
                triggerFiredPositionMarker.Visible = false;
            }
        }

        public void ClearAllMarkers()
        {
            triggerFiredPositionMarker.Visible = false;
            // Clearing the list does not remove break markers from graph properties that were
            // already created.
            breakInDataIndexes.Clear();
        }

        public void AddBreakInDataMarker(int markerSampleIndex)
        {
            // Duplicate indexes are ignored, so each break gets one marker per data item.
            if (!breakInDataIndexes.Contains(markerSampleIndex))
            {
                breakInDataIndexes.Add(markerSampleIndex);
            }
        }

        protected override SharedGraphProperties CreateSharedGraphProperties()
        {
            return new ViewerSharedGraphProperties();
        }

        protected override DataItemGraphProperties CreateDataItemGraphProperties(DataDisplaySystem displayProperties, int dataItemId)
        {
            DataItemGraphProperties props = new DataItemGraphProperties(displayProperties, dataItemId);

            props.AddMarker(triggerFiredPositionMarker);

            foreach (int breakIndex in breakInDataIndexes)
            {
                // A new break marker is made for each data item and index, unlike the shared
                // trigger marker.
                props.AddMarker(new SimpleGraphMarker(GraphPropertiesOptions.Marker1,
                                                        MarkerOrientation.Negative,
                                                        breakIndex,
                                                        SharedGraphProperties as ViewerSharedGraphProperties));
            }

            return props;
        }

        public Boolean UsePrintingColors
        {
            get
            {
                // Relies on SharedGraphProperties being the ViewerSharedGraphProperties that
                // CreateSharedGraphProperties makes.
                return (SharedGraphProperties as ViewerSharedGraphProperties).UsePrintingColors;
            }
            set
            {
                (SharedGraphProperties as ViewerSharedGraphProperties).UsePrintingColors = value;
            }
        }
	}
}
