/*
 * Draws a UI pie chart as a ring of 721 thin quads around the rect's pivot, and keeps legend
 * indicators in step with the chart's data. OnPopulateMesh sums every item's value and steps
 * through the items by angle, colouring each segment with the item whose share it falls in. It can
 * also draw border strips on both edges of the ring. UpdateIndicators copies each item's colour
 * and label onto its indicator, then rebuilds the indicator layout a moment later. ChangeValue and
 * SetData change the data and ask for a redraw; AddNewItem clones the last indicator for a new
 * item.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;

namespace Michsky.MUIP
{
    public class PieChart : MaskableGraphic
    {
        [SerializeField]
        public List<PieChartDataNode> chartData = new List<PieChartDataNode>();

        [Range(-75, 150)] public float borderThickness = 5;
        [SerializeField] private Color borderColor = new Color32(255, 255, 255, 255);
        public string valuePrefix = "(";
        public string valueSuffix = ")";
        public bool addValueToIndicator = true;
        public bool enableBorderColor;
        public Transform indicatorParent;
        private float distance = 1;
        private int segments = 720;

        /// <summary>
        /// Waits 0.1 seconds before forcing the layout rebuild, so the indicator texts set in
        /// UpdateIndicators are laid out first. GetComponentInParent also checks indicatorParent
        /// itself.
        /// </summary>
        private IEnumerator GMKBGLNIFCK()
        {
            yield return new WaitForSeconds(0.1f);
            LayoutRebuilder.ForceRebuildLayoutImmediate(indicatorParent.GetComponentInParent<RectTransform>());
        }
        /// <summary>
        /// Labels read name, prefix, value and suffix, so with the default prefix and suffix an
        /// item "A" of value 10 shows "A(10)".
        /// </summary>
        public void UpdateIndicators()
        {
            for (int i = 0; i < chartData.Count; i++)
            {
                if (chartData[i].indicatorImage != null)
                    chartData[i].indicatorImage.color = chartData[i].color;

                if (chartData[i].indicatorText != null && addValueToIndicator == true)
                {
                    chartData[i].indicatorText.text = chartData[i].name + valuePrefix + chartData[i].value.ToString() + valueSuffix;
                }

                else if (chartData[i].indicatorText != null && addValueToIndicator == false)
                {
                    chartData[i].indicatorText.text = chartData[i].name;
                }
            }

            if (indicatorParent != null)
                StartCoroutine("GMKBGLNIFCK");
        }
        public void ChangeValue(int itemIndex, float itemValue)
        {
            chartData[itemIndex].value = itemValue;
            // Turning the Graphic off and on again marks it dirty, so the mesh is rebuilt with the
            // new value.
            this.enabled = false;
            this.enabled = true;
        }
        private void Update()
        {
            // The border can be at most a third of the width, so a 200-wide rect allows up to
            // about 60.
            borderThickness = Mathf.Clamp(borderThickness, -75, this.rectTransform.rect.width / 3.333f);
        }

        /// <summary>
        /// Fills a fixed array of four vertices, so corners and uvs must have at most four entries
        /// each.
        /// </summary>
        protected UIVertex[] BuildSegmentVertices(Vector2[] corners, Vector2[] uvs, Color32 color)
        {
            UIVertex[] _Vertex = new UIVertex[4];

            for (int i = 0; i < corners.Length; i++)
            {
                var vertex = UIVertex.simpleVert;
                vertex.color = color;
                vertex.position = corners[i];
                vertex.uv0 = uvs[i];
                _Vertex[i] = vertex;
            }

            return _Vertex;
        }

        protected override void Awake()
        {
            base.Awake();
            UpdateIndicators();
        }
        /// <summary>
        /// The new item's name and clone use the child count before the clone is added, so with
        /// three indicators both are numbered 2. With no indicators, the item keeps its defaults
        /// and has no indicator.
        /// </summary>
        public void AddNewItem()
        {
            PieChartDataNode newItem = new PieChartDataNode();

            if (indicatorParent.childCount != 0)
            {
                int index = indicatorParent.childCount - 1;
                GameObject tempInd = Instantiate(indicatorParent.GetChild(index).gameObject, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                tempInd.transform.SetParent(indicatorParent, false);
                tempInd.gameObject.name = "Item " + index.ToString() + " Indicator";

                // Assigning newly instantiated indicator items to the newly added item in the list
                newItem.indicatorImage = tempInd.GetComponentInChildren<Image>();
                newItem.indicatorText = tempInd.GetComponentInChildren<TextMeshProUGUI>();
                newItem.name = "Chart Item " + index.ToString();
            }

            chartData.Add(newItem);
        }
        [System.Serializable]
        public class PieChartDataNode
        {
            public Image indicatorImage;
            public TextMeshProUGUI indicatorText;
            public string name = "Chart Item";
            public float value = 10;
            public Color32 color = new Color32(255, 255, 255, 255);
        }

        /// <summary>
        /// The radii are negative for a pivot x above zero, which mirrors the points but keeps them
        /// on circles. With width 200, pivot 0.5 and border 5: outer -100, inner -95, outerSmall
        /// -60, innerSmall -55.
        /// </summary>
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // An empty list clears the previous mesh and draws nothing.
            if (chartData.Count == 0)
            {
                vh.Clear();
                return;
            }

            float outer = -rectTransform.pivot.x * rectTransform.rect.width;
            float inner = -rectTransform.pivot.x * rectTransform.rect.width + borderThickness;
            float outerSmall = -rectTransform.pivot.x * rectTransform.rect.width * 0.6f;
            float innerSmall = -rectTransform.pivot.x * rectTransform.rect.width * 0.6f + borderThickness;

            vh.Clear();

            Vector2 prevOuter = Vector2.zero;
            Vector2 prevInner = Vector2.zero;
            Vector2 uv0 = new Vector2(0, 0);
            Vector2 uv1 = new Vector2(0, 1);
            Vector2 uv2 = new Vector2(1, 1);
            Vector2 uv3 = new Vector2(1, 0);

            Vector2 prevOuterTemp, curOuterTemp, curInnerTemp, prevInnerTemp;

            float cScale = distance;
            // Each of the 720 segments spans 0.5 degrees. The extra segment (721 in all) closes
            // the circle at 360 degrees.
            float tRad = 360.0f / segments;
            int tSegments = (int)((segments + 1) * cScale);

            int i = 0;
            float total = 0;
            // currentAmount holds the running sum of values up to the item now being drawn.
            float currentAmount = chartData[0].value;

            chartData.ForEach(s => total += s.value);

            Color32 color = chartData[0].color;
            for (int tI = 0; tI < tSegments; tI++)
            {
                float rad = Mathf.Deg2Rad * (tI * tRad);
                float c = Mathf.Cos(rad);
                float s = Mathf.Sin(rad);
                uv0 = new Vector2(0, 1);
                uv1 = new Vector2(1, 1);
                uv2 = new Vector2(1, 0);
                uv3 = new Vector2(0, 0);

                // On the first pass prevOuter and prevInner are still zero, so the first quad fans
                // in from the centre.
                prevOuterTemp = prevOuter;
                curOuterTemp = new Vector2(outer * c, outer * s);
                curInnerTemp = new Vector2(inner * c, inner * s);
                prevInnerTemp = prevInner;

                // With values 10 and 30 (total 40), the first item ends after 0.25 × 720 = 180
                // segments, and segment 181 takes the second colour. Only one step happens per
                // segment, so an item worth zero still colours one segment.
                if (tI > (currentAmount / total) * segments && i < chartData.Count - 1)
                {
                    i++;
                    currentAmount += chartData[i].value;
                    color = chartData[i].color;
                }

                /*
                 * Adding the main shape vertices
                 * 
                 */
                vh.AddUIVertexQuad(BuildSegmentVertices(new Vector2[]
                {
                    prevOuterTemp,
                    curOuterTemp,
                    (curInnerTemp * innerSmall / inner),
                    (prevInnerTemp * innerSmall / inner)
                },
                new Vector2[] { uv0, uv1, uv2, uv3 },
                color));

                /*
                 * Adding the shape border vertices
                 * 
                 */
                if (enableBorderColor == true)
                {
                    // The outer border strip lies between the outer and inner radii, 100 to 95 in
                    // the example.
                    vh.AddUIVertexQuad(BuildSegmentVertices(new Vector2[]
                    {
                        (prevOuterTemp),
                        (curOuterTemp),
                        (curInnerTemp),
                        (prevInnerTemp)
                    },
                    new Vector2[] { uv0, uv1, uv2, uv3 },
                    borderColor));

                    // The inner border strip lies between outerSmall and innerSmall, 60 to 55 in
                    // the example.
                    vh.AddUIVertexQuad(BuildSegmentVertices(new Vector2[]
                    {
                        (prevOuterTemp * outerSmall / outer),
                        (curOuterTemp * outerSmall / outer),
                        (curInnerTemp * innerSmall / inner),
                        (prevInnerTemp * innerSmall / inner)
                    },
                    new Vector2[] { uv0, uv1, uv2, uv3 },
                    borderColor));
                }

                // Each quad starts where the last one ended, so the segments join without gaps.
                prevOuter = curOuterTemp;
                prevInner = curInnerTemp;
            }
        }
        public void SetData(List<PieChartDataNode> _list)
        {
            // The chart keeps the caller's list itself, so later edits to that list show at the
            // next rebuild.
            chartData = _list;
            SetVerticesDirty();
        }
    }
}
