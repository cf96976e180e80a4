// Small replacement for SpringGUI's line chart (not SpringGUI's code), written from the game's
// calls: lines of points given as fractions of the chart, date labels and y-axis unit labels.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace SpringGUI
{
    [System.Serializable]
    public class LineChartData
    {
        // Value of one unit of chart height; the axis top is 600 units.
        public float YUnit = 1;
    }

    public class LineChart : MaskableGraphic
    {
        public const int UNIT_COUNT = 6;
        public const float AXIS_UNITS = 600;
        public const float LINE_WIDTH = 2;

        public LineChartData LineChartBasis;
        public List<List<Vector2>> Lines = new List<List<Vector2>>();
        public List<string> Dates = new List<string>();
        public List<string> DateTexts = new List<string>();
        public List<string> UnitTexts = new List<string>();

        // Each item gives its point through the members xValue and yValue.
        static List<Vector2> ToPoints(IEnumerable data)
        {
            List<Vector2> points = new List<Vector2>();
            foreach (object item in data)
            {
                System.Type type = item.GetType();
                float x = System.Convert.ToSingle(type.GetProperty("xValue").GetValue(item));
                float y = System.Convert.ToSingle(type.GetProperty("yValue").GetValue(item));
                points.Add(new Vector2(x, y));
            }
            return points;
        }

        public void Inject<T>(IList<T> data)
        {
            Lines.Add(ToPoints(data));
        }

        public void Replace<T>(int index, IList<T> data)
        {
            Lines[index] = ToPoints(data);
        }

        public void InitDates(List<string> dates)
        {
            Dates = new List<string>(dates);
        }

        // The newest date comes in at the end and the oldest drops out.
        public void AddDates(string date)
        {
            Dates.Add(date);
            Dates.RemoveAt(0);
            if (DateTexts.Count > 0)
            {
                ShowDateUnits();
            }
        }

        public void ShowUnit()
        {
            UnitTexts.Clear();
            for (int i = 0; i <= UNIT_COUNT; i++)
            {
                UnitTexts.Add((AXIS_UNITS / UNIT_COUNT * i * LineChartBasis.YUnit).ToString());
            }
        }

        public void ShowDateUnits()
        {
            DateTexts = new List<string>(Dates);
        }

        // The lines are drawn again at the next canvas update.
        public void Refresh()
        {
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            Rect r = rectTransform.rect;
            foreach (List<Vector2> line in Lines)
            {
                for (int i = 1; i < line.Count; i++)
                {
                    Vector3 from = new Vector3(r.x + line[i - 1].x * r.width, r.y + line[i - 1].y * r.height);
                    Vector3 to = new Vector3(r.x + line[i].x * r.width, r.y + line[i].y * r.height);
                    UIVertex[] quad = new UIVertex[4];
                    quad[0].position = from;
                    quad[1].position = from + new Vector3(0, LINE_WIDTH);
                    quad[2].position = to + new Vector3(0, LINE_WIDTH);
                    quad[3].position = to;
                    for (int v = 0; v < 4; v++)
                    {
                        quad[v].color = color;
                    }
                    vh.AddUIVertexQuad(quad);
                }
            }
        }
    }
}
