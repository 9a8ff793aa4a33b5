// Stand-in for the outside panel-library query class: a small working replacement that answers
// from the host's elements through the host API. Its convention: the library's data lives in
// custom properties of the element, in the style of the library's own OKE_PAR_S.
//   OKE_TYPE                   the element's panel type, a OikemaElementType name (absent: OIKEMA_NONE)
//   OKE_BORDER_SIDE            the reference border side (absent: 0)
//   OKE_BORDER_CATEGORY        category of the border info
//   OKE_BORDER1..4_NAME/_GROUP/_VALUE   the four borders' material name, group and value
//   OKE_PANEL_GRAIN, OKE_PANEL_CATEGORY, OKE_PANEL_MATERIAL, OKE_PANEL_GROUP,
//   OKE_PANEL_OVERLENGTH       panel info (overlength values separated by ';')
//   OKE_HIGHLIGHT_BORDER       the border last highlighted (the stand-in shows no highlight)
// The CNC feature count of a panel is the number of subtractive features (zSub, zCutWithBody)
// below it. Numbers are written in the invariant culture.
using System;
using System.Globalization;
using System.Linq;
using interop.ICApiIronCAD;

namespace OKEQuery
{
    public class OKEQuery
    {
        public enum OikemaElementType { OIKEMA_NONE = 0, OIKEMA_PANEL, OIKEMA_SIDE, OikemaCabinet }

        public OikemaElementType getOikemaElementType(IZElement element)
        {
            OikemaElementType type;
            return Enum.TryParse(Get(element, "OKE_TYPE"), true, out type) ? type : OikemaElementType.OIKEMA_NONE;
        }

        public int getOikemaPanelBorderSide(IZElement element)
        {
            int side;
            return int.TryParse(Get(element, "OKE_BORDER_SIDE"), NumberStyles.Integer, CultureInfo.InvariantCulture, out side) ? side : 0;
        }

        public void setOikemaPanelBorderInfo(IZElement element, string category, string[] names, string[] groups, double[] values, int side)
        {
            Set(element, "OKE_BORDER_CATEGORY", category);
            for (int i = 0; i < 4; i++)
            {
                Set(element, "OKE_BORDER" + (i + 1) + "_NAME", names[i]);
                Set(element, "OKE_BORDER" + (i + 1) + "_GROUP", groups[i]);
                Set(element, "OKE_BORDER" + (i + 1) + "_VALUE", values[i].ToString(CultureInfo.InvariantCulture));
            }
            Set(element, "OKE_BORDER_SIDE", side.ToString(CultureInfo.InvariantCulture));
        }

        public void setOikemaPanelInfo(IZElement element, int grainLW, string category, string name, string group, double[] overlength, bool update)
        {
            Set(element, "OKE_PANEL_GRAIN", grainLW.ToString(CultureInfo.InvariantCulture));
            Set(element, "OKE_PANEL_CATEGORY", category);
            Set(element, "OKE_PANEL_MATERIAL", name);
            Set(element, "OKE_PANEL_GROUP", group);
            Set(element, "OKE_PANEL_OVERLENGTH", string.Join(";", (overlength ?? new double[0]).Select(v => v.ToString(CultureInfo.InvariantCulture))));
            if (update)
            {
                ((IZSceneDoc)element.OwningDoc).Update();
            }
        }

        public void HighlightOikemaPanelBorder(IZElement element, int border)
        {
            Set(element, "OKE_HIGHLIGHT_BORDER", border.ToString(CultureInfo.InvariantCulture));
        }

        public int getCNCFeaturesFromPanel(IZElement element)
        {
            int count = 0;
            foreach (IZElement child in (object[])element.GetChildren())
            {
                if (child.Type == eZElementType.eZElementType_Feature && ((IZFeature)child).OperationType != eZOperationType.eZOperationType_Additive)
                {
                    count++;
                }
                count += this.getCNCFeaturesFromPanel(child);
            }
            return count;
        }

        private static string Get(IZElement element, string name)
        {
            IZCustomPropMgr properties = element.get_CustomPropMgr(false);
            return properties == null ? null : properties.GetValueByName(name) as string;
        }

        private static void Set(IZElement element, string name, string value)
        {
            IZCustomPropMgr properties = element.get_CustomPropMgr(true);
            properties.RemoveByName(name);
            properties.AddCustomProp(name, value ?? string.Empty, true);
        }
    }
}
