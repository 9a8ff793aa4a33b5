/*
 * Writes panel, thickness, naming and ParaFlex material and edgeband data onto CAD elements
 * through the OKEQuery API and the ParaFlex library files. The panel methods read an element's
 * custom parameters and size box, derive codes and names from them, and pass those to okeQuery
 * setters. UpdateParaflexMaterial calls SyncParaflexMaterial first, so the material is in its
 * library file before the panel info names it. Library files are chosen from a configured
 * directory, the MaterialCategory subfolder and a name prefix whose length comes from
 * configuration and defaults to 4. SetOkeNOT and RemoveOkeNOT add and strip an "OKENOT " prefix on
 * the direct children of an assembly.
 */
using IcToolbox.Configuration;
using interop.ICApiIronCAD;
using OKEQuery;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IcToolbox.Utilities
{
    /// <summary>
    /// Stateless helper: every member except GetCamReferenceBorderID is static, and no instance
    /// fields exist, so the instance method only needs the okeQuery passed in.
    /// </summary>
    public sealed class OKEUtility
    {
        #region Non Public members

        /// <summary>
        /// Serves both as the category written on every ParaFlex material and edgeband and as the
        /// subfolder joined onto the configured library directories, so changing it moves where
        /// library files are looked up.
        /// </summary>
        private const string MaterialCategory = "ParaFlex";

        /// <summary>
        /// Both sides of the comparison test the same value, so only elements reported as
        /// OIKEMA_PANEL count as panels.
        /// </summary>
        internal static bool IsOikemaPanel(OKEQuery.OKEQuery okeQuery, IZElement izElement)
        {
            return okeQuery.getOikemaElementType(izElement) == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL || okeQuery.getOikemaElementType(izElement) == OKEQuery.OKEQuery.OikemaElementType.OIKEMA_PANEL;
        }

        /// <summary>
        /// Returns the border side id that okeQuery reports for the element; UpdateParaFlexEdge
        /// reads the same value and passes it back when it writes edge data.
        /// </summary>
        internal int GetCamReferenceBorderID(OKEQuery.OKEQuery okeQuery, IZElement izElement)
        {
            return okeQuery.getOikemaPanelBorderSide(izElement);
        }

        /// <summary>
        /// Sets the panel thickness by driving the height of the first child feature that has a
        /// parameter named exactly "S". Children without that parameter, and elements with no
        /// children, are left unchanged.
        /// </summary>
        internal static void UpdatePanelThickness(IZElement izElement, double newThickness)
        {
            try
            {
                double[] sizeBoxes = Utility.CalculateSizeBoxes(izElement, false);
                // Both sides are rounded to 2 decimals before comparing, so 18.004 against 18
                // gives 18.00 == 18.00 and the method returns without touching the model.
                if (Math.Round(sizeBoxes[2], 2) == Math.Round(newThickness, 2))
                    return;

                IZSceneDoc izSceneDoc = izElement.OwningDoc as IZSceneDoc;

                if (izElement.GetChildrenCount() > 0)
                {
                    int count;
                    object ppvObject;
                    IZElement izChildElement;

                    // Children come from a COM array that is read by index, so the count has to be
                    // fetched through Count before the loop.
                    var izChildren = izElement.GetChildrenZArray();
                    izChildren.Count(out count);

                    for (int i = 0; i < count; i++)
                    {
                        izChildren.Get(i, out ppvObject);
                        izChildElement = ppvObject as IZElement;

                        if (izChildElement.Type == eZElementType.eZElementType_Feature)
                        {
                            var izSceneElement = (IZSceneElement)izChildElement;
                            var izParameterMgr = izSceneElement.ParameterMgr;

                            for (int j = 0; j < izParameterMgr.Count; j++)
                            {
                                ZParameter izParameter = izParameterMgr.GetParameter(j);
                                if (izParameter.Name.Equals("S"))
                                {
                                    ((IZSizeBox)izSceneElement).HeightExpression = "S";
                                    // The thickness is scaled by 1/1000 before it is stored, so 18
                                    // becomes 0.018.
                                    izParameter.Value = newThickness / 1000;
                                    // The feature is marked dirty before the document update so
                                    // that it is regenerated; the graphics are then refreshed, and
                                    // the method returns so no later feature is changed.
                                    izChildElement.SetDirtyFlag(eZDirtyFlag.zDirtyEntity);
                                    izSceneDoc.Update();
                                    izSceneDoc.UpdateGraphics(0);
                                    return;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Tags the subtractive features, groups and dimensioned text directly under an assembly or
        /// scene reference by prefixing "OKENOT " to their names. Only direct children are visited,
        /// not nested ones.
        /// </summary>
        internal static void SetOkeNOT(IZElement izElement)
        {
            // && binds tighter than ||, so this returns for a null element or for any type that is
            // neither an assembly nor a scene reference.
            if (izElement == null || izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.zSceneReferenceElement)
                return;

            List<IZElement> izElementsUpdatedNOT = new List<IZElement>();

            if (izElement.GetChildrenCount() > 0)
            {
                IZElement izChildElementTemp;
                object[] izChildren = (object[])izElement.GetChildren();

                for (int j = 0; j < izElement.GetChildrenCount(); j++)
                {
                    izChildElementTemp = (IZElement)izChildren[j];

                    // The check uses Contains on the lowercased name, so a name holding "okenot"
                    // anywhere, such as "Hole okenot", is not prefixed again and repeated calls do
                    // not stack prefixes.
                    if (izChildElementTemp.Type == eZElementType.eZElementType_Feature && ((IZFeature)izChildElementTemp).OperationType == eZOperationType.zSub && !izChildElementTemp.Name.ToLower().Contains("okenot"))
                    {
                        izElementsUpdatedNOT.Add(izChildElementTemp);
                        izChildElementTemp.Name = "OKENOT " + izChildElementTemp.Name;
                    }
                    else if (izChildElementTemp.Type == eZElementType.eZElementType_Group)
                    {
                        if (!izChildElementTemp.Name.ToLower().Contains("okenot"))
                        {
                            izElementsUpdatedNOT.Add(izChildElementTemp);
                            izChildElementTemp.Name = "OKENOT " + izChildElementTemp.Name;
                        }
                    }
                    else if (izChildElementTemp.Type == eZElementType.zSceneDimensionedTextElement)
                    {
                        if (!izChildElementTemp.Name.ToLower().Contains("okenot"))
                        {
                            izElementsUpdatedNOT.Add(izChildElementTemp);
                            izChildElementTemp.Name = "OKENOT " + izChildElementTemp.Name;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reverses SetOkeNOT on the same three kinds of direct children, but only where the
        /// lowercased name starts with "okenot".
        /// </summary>
        internal static void RemoveOkeNOT(IZElement izElement)
        {
            if (izElement == null || izElement.Type != eZElementType.eZElementType_Assembly && izElement.Type != eZElementType.zSceneReferenceElement)
                return;

            List<IZElement> izElementsUpdatedNOT = new List<IZElement>();

            if (izElement.GetChildrenCount() > 0)
            {
                IZElement izChildElementTemp;
                object[] izChildren = (object[])izElement.GetChildren();

                for (int j = 0; j < izElement.GetChildrenCount(); j++)
                {
                    izChildElementTemp = (IZElement)izChildren[j];

                    // StartsWith is used here rather than Contains, so "Hole OKENOT" keeps its
                    // name, while "okenotHole" is cut after 7 characters and becomes "ole".
                    if (izChildElementTemp.Type == eZElementType.eZElementType_Feature && ((IZFeature)izChildElementTemp).OperationType == eZOperationType.zSub && izChildElementTemp.Name.ToLower().StartsWith("okenot"))
                    {
                        izElementsUpdatedNOT.Add(izChildElementTemp);
                        // Assumes the prefix was written by SetOkeNOT with its space; "OKENOT
                        // Hole" becomes "Hole", and a bare "okenot" (length 6) becomes "".
                        izChildElementTemp.Name = izChildElementTemp.Name.Substring(Math.Min(7, izChildElementTemp.Name.Length)) ?? "";
                    }
                    else if (izChildElementTemp.Type == eZElementType.eZElementType_Group)
                    {
                        if (izChildElementTemp.Name.ToLower().StartsWith("okenot"))
                        {
                            izElementsUpdatedNOT.Add(izChildElementTemp);
                            izChildElementTemp.Name = izChildElementTemp.Name.Substring(Math.Min(7, izChildElementTemp.Name.Length)) ?? "";
                        }
                    }
                    else if (izChildElementTemp.Type == eZElementType.zSceneDimensionedTextElement)
                    {
                        if (izChildElementTemp.Name.ToLower().StartsWith("okenot"))
                        {
                            izElementsUpdatedNOT.Add(izChildElementTemp);
                            izChildElementTemp.Name = izChildElementTemp.Name.Substring(Math.Min(7, izChildElementTemp.Name.Length)) ?? "";
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Syncs the material into its library file and writes grain, material and overlength onto
        /// the panel; the edgeband, when given, is only synced into its library and is not assigned
        /// to the panel here. A null materialItem skips the panel update and still syncs the
        /// edgeband.
        /// </summary>
        internal static void UpdateParaflexMaterial(OKEQuery.OKEQuery okeQuery, CommonConfiguration commonConfiguration, IZElement izElement, Custom.MaterialItem materialItem, Custom.EdgeBandItem comboItemEdgeBandItem, bool syncLibraryWithNewMaterials)
        {
            if (materialItem != null)
            {
                Custom.ParaFlexMaterial pfMaterial = null;

                string switchLW = Utility.GetCustomParameter(izElement, Enumeration.Material.ictb_SwitchLW.ToString());

                string grain = Utility.GetCustomParameter(izElement, Enumeration.Material.ictb_Grain.ToString());
                // Grain counts as set only for "true" in any letter case or "1"; "yes" or "2"
                // count as no grain.
                bool grainBool = !string.IsNullOrEmpty(grain) && (grain.ToLower() == "true" || grain == "1");
                bool hasSwitchLW = !string.IsNullOrEmpty(switchLW);
                int materialGrainMaterialLW = 0;

                // Grain code passed to the panel: 0 without grain, 1 with grain and any non-empty
                // SwitchLW value (even "false"), 2 with grain and no SwitchLW. For example grain
                // "True" with SwitchLW empty gives 2.
                if (grainBool == false)
                {
                    materialGrainMaterialLW = 0;
                }
                else if (grainBool && hasSwitchLW)
                {
                    materialGrainMaterialLW = 1;
                }
                else if (grainBool && hasSwitchLW == false)
                {
                    materialGrainMaterialLW = 2;
                }


                // Haal als het materiaal 0 mm is toch uit de gewenste componenten het materiaal
                if (materialItem.Thickness <= 0)
                {
                    // A zero or negative thickness is taken from OKE_PAR_S; when that text does
                    // not parse, the size box thickness read just before is kept.
                    string materialThicknessCustom = Utility.GetCustomParameter(izElement, "OKE_PAR_S");
                    double materialThickness = Utility.CalculateSizeBoxes(izElement, false)[2];
                    double parsedThickness;
                    if (double.TryParse(materialThicknessCustom, out parsedThickness)) { materialThickness = parsedThickness; }
                    // The derived thickness is written back into materialItem, so the caller's
                    // object holds it afterwards, and the synced material is built with it.
                    materialItem.Thickness = materialThickness;
                }

                // SyncParaflexMaterial returns a non-null material here because materialItem is
                // non-null.
                pfMaterial = SyncParaflexMaterial(commonConfiguration, materialItem);
                try
                {

                    okeQuery.setOikemaPanelInfo(izElement, materialGrainMaterialLW, pfMaterial.MaterialCategory, pfMaterial.MaterialName, pfMaterial.MaterialGroup, materialItem.Overlength, true);

                }
                catch (Exception e)
                {
                    // A failure to set the panel info is only written to the console; the panel
                    // keeps its previous data and the edgeband sync below still runs.
                    Console.WriteLine(e.Message);
                }
            }

            if (comboItemEdgeBandItem != null)
            {
                SyncParaflexEdgeband(commonConfiguration, comboItemEdgeBandItem);
            }
        }

        /// <summary>
        /// Builds a ParaFlex material from the item and inserts it into its library file when no
        /// matching entry is found there. Returns null for a null item; otherwise returns the newly
        /// built object, whether or not a matching entry already existed.
        /// </summary>
        internal static Custom.ParaFlexMaterial SyncParaflexMaterial(CommonConfiguration commonConfiguration, Custom.MaterialItem materialItem)
        {
            string materialCategory = MaterialCategory;

            Custom.ParaFlexMaterial pfMaterial = null;

            if (materialItem != null)
            {
                // Grain "1" gives grain code 2 and a "[G]" suffix on the name; anything else gives
                // 0 and no suffix.
                int grain = materialItem.Grain == "1" ? 2 : 0;
                string grainSuffix = grain == 0 ? string.Empty : "[G]";

                int lengthLibraryFileTemplate = 0;
                // A template that does not parse or is zero or negative falls back to a prefix
                // length of 4.
                int.TryParse(commonConfiguration.IcToolboxConfiguration.ParaflexMaterialLibraryFileTemplate, out lengthLibraryFileTemplate);
                lengthLibraryFileTemplate = (lengthLibraryFileTemplate <= 0) ? 4 : lengthLibraryFileTemplate;

                string materialName = string.Empty;
                // The library file is keyed by a name prefix: with length 4, "WHITE18" gives
                // "WHIT", while a shorter name such as "OAK" is used whole.
                if (lengthLibraryFileTemplate <= materialItem.Material.Length)
                {
                    materialName = materialItem.Material.Substring(0, lengthLibraryFileTemplate);
                }
                else
                {
                    materialName = materialItem.Material;
                }
                var lib = OKELibraryUtility.GetOikemaMaterialLibraryFile(Path.Combine(commonConfiguration.IcToolboxConfiguration.ParaflexMaterialLibraryDirectory, materialCategory) ?? "", materialName, grain);

                // The library-safe name is derived from the full material name, unlike the prefix,
                // which is truncated.
                string material_name = OKELibraryUtility.ReplaceInvalidCharactersLibraryName(materialItem.Material ?? "");
                var listPF = OKELibraryUtility.OikemaMaterialReader(lib, materialCategory);

                string textureRGB = commonConfiguration.IcToolboxConfiguration.ParaflexMaterialDefaultRGB;
                // Texture choice: an image under DbMaterialDirectory when the file exists,
                // otherwise the configured default; with no image, the item's RGB text, or the
                // default when that is empty too.
                if (!string.IsNullOrEmpty(materialItem.TextureImage))
                {
                    textureRGB = Path.Combine(commonConfiguration.IcToolboxConfiguration.DbMaterialDirectory, materialItem.TextureImage);
                    if (!File.Exists(textureRGB))
                    {
                        textureRGB = commonConfiguration.IcToolboxConfiguration.ParaflexMaterialDefaultRGB;
                    }

                }
                else if (!string.IsNullOrEmpty(materialItem.TextureRGB))
                {
                    textureRGB = materialItem.TextureRGB;
                }

                // The suffix is added after the library file was chosen, so "WHIT" with grain is
                // stored under the name "WHIT[G]".
                materialName = materialName + grainSuffix;
                pfMaterial = new Custom.ParaFlexMaterial(
                materialCategory,
                materialName ?? "",
                material_name ?? "",
                textureRGB ?? "",
                100,
                (decimal)materialItem.Thickness,
                grain);

                // Adding to listPF after the insert keeps the in-memory list in line with the
                // file.
                if (OKELibraryUtility.FindOikemaMaterial(listPF, pfMaterial) == null)
                {
                    OKELibraryUtility.InsertOikemaMaterial(lib, pfMaterial);
                    listPF.Add(pfMaterial);
                }
            }
            return pfMaterial;
        }

        /// <summary>
        /// Same sync as SyncParaflexMaterial for an edgeband: the file is keyed by the name prefix,
        /// with no grain handling, the default texture and the item's thickness. Returns null when
        /// the item or its EdgeBand is null or empty.
        /// </summary>
        internal static Custom.ParaFlexEdgeband SyncParaflexEdgeband(CommonConfiguration commonConfiguration, Custom.EdgeBandItem edgebandItem)
        {
            Custom.ParaFlexEdgeband pfEdgeband = null;
            if (edgebandItem != null && !string.IsNullOrEmpty(edgebandItem.EdgeBand))
            {
                int lengthLibraryFileTemplate = 0;
                int.TryParse(commonConfiguration.IcToolboxConfiguration.ParaflexEdgebandLibraryFileTemplate, out lengthLibraryFileTemplate);
                lengthLibraryFileTemplate = (lengthLibraryFileTemplate <= 0) ? 4 : lengthLibraryFileTemplate;

                string materialName = string.Empty;
                if (lengthLibraryFileTemplate <= edgebandItem.EdgeBand.Length)
                {
                    materialName = edgebandItem.EdgeBand.Substring(0, lengthLibraryFileTemplate);
                }
                else
                {
                    materialName = edgebandItem.EdgeBand;
                }

                var lib = OKELibraryUtility.GetOikemaEdgebandLibraryFile(Path.Combine(commonConfiguration.IcToolboxConfiguration.ParaflexEdgebandLibraryDirectory, MaterialCategory) ?? "", materialName);
                string edgeband_name = OKELibraryUtility.ReplaceInvalidCharactersLibraryName(edgebandItem.EdgeBand);

                var listPF = OKELibraryUtility.OikemaEdgeBandReader(lib, MaterialCategory);

                string textureRGB = commonConfiguration.IcToolboxConfiguration.ParaflexEdgebandDefaultRGB;

                pfEdgeband = new Custom.ParaFlexEdgeband(
                MaterialCategory,
                materialName ?? "",
                edgeband_name ?? "",
                textureRGB ?? "",
                100,
                edgebandItem.Thickness);


                if (OKELibraryUtility.FindOikemaEdgeBand(listPF, pfEdgeband) == null)
                {
                    OKELibraryUtility.InsertOikemaEdgeBand(lib, pfEdgeband);
                    listPF.Add(pfEdgeband);
                }
            }
            return pfEdgeband;
        }

        /// <summary>
        /// Resolves the edgeband library file with the same prefix rule as SyncParaflexEdgeband but
        /// without reading or inserting entries. edgebandItem and its EdgeBand must be non-null.
        /// </summary>
        internal static FileInfo EdgeBandLibrary(CommonConfiguration commonConfiguration, Custom.EdgeBandItem edgebandItem)
        {
            int lengthLibraryFileTemplate = 0;
            int.TryParse(commonConfiguration.IcToolboxConfiguration.ParaflexEdgebandLibraryFileTemplate, out lengthLibraryFileTemplate);
            lengthLibraryFileTemplate = (lengthLibraryFileTemplate <= 0) ? 4 : lengthLibraryFileTemplate;

            string materialName = string.Empty;
            if (lengthLibraryFileTemplate <= edgebandItem.EdgeBand.Length)
            {
                materialName = edgebandItem.EdgeBand.Substring(0, lengthLibraryFileTemplate);
            }
            else
            {
                materialName = edgebandItem.EdgeBand;
            }

            return OKELibraryUtility.GetOikemaEdgebandLibraryFile(Path.Combine(commonConfiguration.IcToolboxConfiguration.ParaflexEdgebandLibraryDirectory, MaterialCategory) ?? "", materialName);
        }

        /// <summary>
        /// Writes up to four edgebands onto the panel's borders. The list must hold at least four
        /// entries, and a null entry leaves that border with a null name and group and a percentage
        /// of 0.
        /// </summary>
        internal static void UpdateParaFlexEdge(OKEQuery.OKEQuery okeQuery, CommonConfiguration commonConfiguration, IZElement izElement, List<Custom.ParaFlexEdgeband> paraflexEdgeBandItemList)
        {
            Custom.ParaFlexEdgeband pfbItem0 = paraflexEdgeBandItemList[0];
            Custom.ParaFlexEdgeband pfbItem1 = paraflexEdgeBandItemList[1];
            Custom.ParaFlexEdgeband pfbItem2 = paraflexEdgeBandItemList[2];
            Custom.ParaFlexEdgeband pfbItem3 = paraflexEdgeBandItemList[3];

            string[] materialNames = new string[4];
            string[] materialGroups = new string[4];
            double[] materialPercentages = new double[4];

            // List positions are remapped into the border arrays: entry 0 goes to slot 1, entry 1
            // to slot 3, entry 2 to slot 0 and entry 3 to slot 2.
            if (pfbItem0 != null)
            {
                materialNames[1] = pfbItem0.MaterialName;
                materialGroups[1] = pfbItem0.MaterialGroup;
                materialPercentages[1] = 1;
            }

            if (pfbItem1 != null)
            {
                materialNames[3] = pfbItem1.MaterialName;
                materialGroups[3] = pfbItem1.MaterialGroup;
                materialPercentages[3] = 1;
            }

            if (pfbItem2 != null)
            {
                materialNames[0] = pfbItem2.MaterialName;
                materialGroups[0] = pfbItem2.MaterialGroup;
                materialPercentages[0] = 1;
            }

            if (pfbItem3 != null)
            {
                materialNames[2] = pfbItem3.MaterialName;
                materialGroups[2] = pfbItem3.MaterialGroup;
                materialPercentages[2] = 1;
            }

            // The border side id is read back from the panel and passed to the setter unchanged.
            int sideId = okeQuery.getOikemaPanelBorderSide(izElement);
            okeQuery.setOikemaPanelBorderInfo(izElement, MaterialCategory, materialNames, materialGroups, materialPercentages, sideId);

        }

        #endregion
    }
}
