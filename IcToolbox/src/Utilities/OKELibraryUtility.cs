/*
 * Reads, extends and creates semicolon-separated library text files of panel materials and edge
 * bands, and passes edge band choices to a CAD component. GetOikemaMaterialLibraryFile and
 * GetOikemaEdgebandLibraryFile build the file path, create the folder if it is missing, and write
 * a template through the Create methods and AddText when the file does not exist. The reader
 * methods turn the file's sections into ParaFlexMaterial or ParaFlexEdgeband lists. The Insert
 * methods rewrite a file with one new type row and thickness. The Find methods search those lists.
 * Most number parsing shares the two culture fields at the end of the class.
 */
using interop.ICApiIronCAD;
using IcToolbox.Custom;
using OKEQuery;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace IcToolbox.Utilities;

/// <summary>
/// All members are static. The only shared state is the fixed number style and culture at the
/// bottom, which most parses and one format use.
/// </summary>
internal static class OKELibraryUtility
{
    /// <summary>
    /// opens the given library file and attempts to read its content.
    /// </summary>
    /// <param name="materialFile">material library file.</param>
    /// <returns>return a list a <see cref="ParaFlexMaterial"/></returns>
    internal static List<ParaFlexMaterial> OikemaMaterialReader(FileInfo materialFile, string materialCategory)
    {
        var materials = new List<ParaFlexMaterial>();

        // A missing file is not an error here; the caller gets an empty list.
        var materialFullName = materialFile.FullName;
        if (string.IsNullOrEmpty(materialFullName) || !File.Exists(materialFullName))
        {
            // we cant kill the add-in for this reason therefore just return a list with no items in it.
            return materials;
        }

        // One flag tracks each open section. readData marks that the grain line was just read, so
        // the materials are built on this pass of the loop.
        var readMaterialKnown = false;
        var readThicknessKnown = false;
        var readGrainKnown = false;
        var readData = false;

        // Each line in [S] overwrites this array, so only the last thickness line before the blank
        // line is used.
        string[] outLineSizes = null;
        int grainValue = 0;

        var csvRow = new List<string>();

        try
        {
            // The name is the file name without its extension, so "Oak[G].dat" gives "Oak[G]" and
            // keeps the grain suffix.
            var materialName = materialFile.Name.Substring(0, materialFile.Name.Length - materialFile.Extension.Length);
            // FileShare.ReadWrite lets the file open even while another handle has it open for
            // writing.
            using (var streamReader = new StreamReader(new FileStream(materialFullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                while (!streamReader.EndOfStream)
                {
                    var svRowData = streamReader.ReadLine();

                    // A blank line closes an open section before the line is stored. The blank
                    // line itself is never taken as data.
                    if (readMaterialKnown && string.IsNullOrEmpty(svRowData)) { readMaterialKnown = false; }
                    if (readThicknessKnown && string.IsNullOrEmpty(svRowData)) { readThicknessKnown = false; }
                    if (readGrainKnown && string.IsNullOrEmpty(svRowData)) { readGrainKnown = false; }

                    // The data lines are captured before the header checks below. A header line
                    // therefore only opens its section for the lines after it, and is never stored
                    // as data.
                    if (readMaterialKnown) { csvRow.Add(svRowData); }
                    if (readThicknessKnown) { outLineSizes = svRowData.Split(';'); }
                    if (readGrainKnown)
                    {
                        // A grain line that is not an integer leaves grainValue at 0.
                        int.TryParse(svRowData, out grainValue);
                        readData = true;
                    }

                    // The header match ignores case but is otherwise exact, including the single
                    // space after the semicolon.
                    if (svRowData?.ToLower() == "[types]; [texture]") { readMaterialKnown = true; }
                    if (svRowData?.ToLower() == "[s]") { readThicknessKnown = true; }
                    if (svRowData?.ToLower() == "[graindirection]") { readGrainKnown = true; }

                    if (readData)
                    {
                        readData = false;

                        for (var j = 0; j < csvRow.Count; j++)
                        {
                            // The fields are name, texture and transparency, in that order. A row
                            // with fewer than three fields throws IndexOutOfRangeException, which
                            // the catch rethrows.
                            var selectedMaterial = csvRow[j].Split(';');

                            for (var i = 0; i < outLineSizes.Length; i++)
                            {
                                var materialTransparacy = 0;
                                decimal materialThickness = default;
                                // This parse uses the current culture, not the library culture
                                // used for the thickness.
                                int.TryParse(selectedMaterial[2], out materialTransparacy);

                                //fix some instances where we have ",00"
                                if (!string.IsNullOrEmpty(outLineSizes[i].Trim()))
                                {
                                    // Commas become dots first, so "18,00" turns into "18.00" and
                                    // parses as 18. NumberStyles.Number also allows the
                                    // surrounding spaces that "; " separators leave, such as "
                                    // 25.0".
                                    decimal.TryParse(outLineSizes[i].Replace(",", "."),
                                            m_LibraryNumberStyle, m_LibraryNumberCulture, out materialThickness);
                                }

                                // Zero, negative and unparsable thicknesses are skipped. An empty
                                // token from a trailing ';' adds no material.
                                if (materialThickness > decimal.Zero)
                                {
                                    materials.Add(new ParaFlexMaterial(materialCategory, materialName, selectedMaterial[0] ?? string.Empty, selectedMaterial[1],
                                                                       materialTransparacy, materialThickness, grainValue));
                                }
                            }
                        }
                    }
                }
            }
        }
        catch (Exception) { throw; }
        return materials;
    }

    /// <summary>
    /// opens the given library file and attempts to read its content.
    /// </summary>
    /// <param name="materialFile">material library file.</param>
    /// <returns>return a list a <see cref="ParaFlexEdgeband"/></returns>
    internal static List<ParaFlexEdgeband> OikemaEdgeBandReader(FileInfo materialFile, string materialCategory)
    {
        var materials = new List<ParaFlexEdgeband>();

        var materialFullName = materialFile.FullName;
        // A missing file gives an empty list.
        if (string.IsNullOrEmpty(materialFullName) || !File.Exists(materialFullName)) { return materials; }

        var readMaterialKnown = false;
        var readData = false;

        var csvRow = new List<string>();

        var materialName = materialFile.Name.Substring(0, materialFile.Name.Length - materialFile.Extension.Length);
        using (var streamReader = new StreamReader(new FileStream(materialFullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
        {
            while (!streamReader.EndOfStream)
            {
                var svRowData = streamReader.ReadLine();

                // A blank line ends both the type rows and the [SB] lines.
                if (readMaterialKnown && string.IsNullOrEmpty(svRowData)) { readMaterialKnown = false; }
                if (readData && string.IsNullOrEmpty(svRowData)) { readData = false; }

                if (readMaterialKnown) { csvRow.Add(svRowData); }
                if (readData)
                {
                    // Every non-blank line after [SB] is treated as its own list of thicknesses.
                    var outLineSizes = svRowData.Split(';');

                    for (var i = 0; i < csvRow.Count; i++)
                    {
                        // Four slots fit rows written by InsertOikemaEdgeBand, which end in ';'.
                        // For example, "Oak; Wood; 0;" splits into "Oak", " Wood", " 0" and "".
                        // More than four fields throws IndexOutOfRangeException. With fewer than
                        // three fields the transparency slot stays null and parses as 0.
                        var materialData = new string[4];
                        materialData[3] = string.Empty;
                        var selectedMaterial = csvRow[i].Split(';');

                        for (var j = 0; j < selectedMaterial.Length; j++) { materialData[j] = selectedMaterial[j]; }

                        for (var j = 0; j < outLineSizes.Length; j++)
                        {
                            var materialTransparacy = 0;
                            decimal materialThickness = default;

                            int.TryParse(materialData[2], m_LibraryNumberStyle, m_LibraryNumberCulture, out materialTransparacy);
                            // An unparsable thickness becomes 0, and the band is still added.
                            decimal.TryParse(outLineSizes[j].Replace(",", "."), m_LibraryNumberStyle, m_LibraryNumberCulture, out materialThickness);

                            materials.Add(new ParaFlexEdgeband(materialCategory, materialName, materialData[0] ?? string.Empty, materialData[1], materialTransparacy, materialThickness));
                        }
                    }
                }

                // The type header only opens the rows while no [SB] data is being read.
                if (svRowData.ToLower() == "[types]; [texture]") { readMaterialKnown = !readData; }
                if (svRowData.ToLower() == "[sb]") { readData = true; }
            }
        }
        return materials;
    }

    /// <summary>
    /// The whole library file is rewritten. The material's type row goes at the end of the [Types];
    /// [Texture] section, and its thickness is appended to the first line after [S] unless that
    /// line already lists it. The lines are read into memory, copied into a new list with these
    /// edits, and written back with "\n" endings. The type row is added without checking for an
    /// existing row of the same name.
    /// </summary>
    internal static void InsertOikemaMaterial(FileInfo materialFile, ParaFlexMaterial material)
    {
        var materialFilePath = materialFile.FullName;
        // The method returns without changing anything when the path does not exist.
        if (string.IsNullOrEmpty(materialFilePath) || !File.Exists(materialFilePath)) { return; }

        string currentRow = null;
        var fileRecord = new List<string>();
        var newFileRecord = new List<string>();

        var reader = new StreamReader(materialFilePath);

        var readMaterialKnown = false;
        var readData = false;

        try
        {
            // #1 first we loop through the file to read its content and store then into a list.
            while ((currentRow = reader.ReadLine()) != null) { fileRecord.Add(currentRow); }
            reader.Close();
        }
        catch (System.Exception) { throw; }

        try
        {
            for (var i = 0; i < fileRecord.Count; i++)
            {
                // Every line is copied as it is, except the one line after [S], which the readData
                // branch writes instead.
                if (!readData) { newFileRecord.Add(fileRecord[i] + "\n"); }

                // The method looks one line ahead, so the flag is already set when the header
                // itself is copied. It is then ready to spot the blank line that follows the
                // section.
                if (i < fileRecord.Count - 1 && fileRecord[i + 1].ToLower() == "[types]; [texture]")
                {
                    readMaterialKnown = true;
                }

                // The new row goes just before the first blank line after the header. An empty
                // section, as in the template, puts it right after the header. "header, Oak row,
                // blank" puts it after the Oak row. If the header is the last line, no row is
                // inserted.
                if (i < fileRecord.Count - 1 && readMaterialKnown && string.IsNullOrEmpty(fileRecord[i + 1]))
                {
                    readMaterialKnown = false;
                    // The "; " separators match the readers' split on ';', so every field after
                    // the first comes back with a leading space.
                    newFileRecord.Add(string.Format("{0}; {1}; {2}\n", material.MaterialName, material.Texture, material.Transparacy));
                }

                if (readData)
                {
                    readData = false;
                    var newRow = true;
                    var rowData = string.Empty;

                    var splittedRow = fileRecord[i].Split(';');

                    for (var j = 0; j < splittedRow.Length; j++)
                    {
                        decimal value = default;
                        // Tokens are parsed with the library culture. A token that fails to parse
                        // becomes 0, which never matches a positive thickness.
                        decimal.TryParse(splittedRow[j], m_LibraryNumberStyle, m_LibraryNumberCulture, out value);
                        // Decimal equality ignores trailing zeros, so an existing "18.0" matches a
                        // thickness of 18 and the line is kept as it is.
                        if (value == material.Thickness) { newRow = false; break; }
                    }

                    if (newRow)
                    {
                        var cultureInfo = CultureInfo.CreateSpecificCulture("en-GB");
                        // The "00.0#" format with en-GB gives 5 -> "05.0", 18 -> "18.0" and
                        // 18.25 -> "18.25", always with a dot, so the readers can parse it back.
                        var strThickness = material.Thickness.ToString("00.0#", cultureInfo);
                        rowData = fileRecord[i] + "; " + strThickness;
                    }
                    else
                    {
                        // The line already holds the thickness, so it is written back unchanged.
                        rowData = fileRecord[i] ?? string.Empty;
                    }

                    newFileRecord.Add(rowData + "\n");
                }

                // The flag is set after this line is copied, so the next line is handled by the
                // readData branch. That branch clears the flag, so only one thickness line is ever
                // edited.
                if (i < fileRecord.Count && fileRecord[i].ToLower() == "[s]")
                {
                    readData = true;
                }
            }
        }
        catch (System.Exception) { throw; }

        try
        {
            // FileMode.Create truncates the existing file, so newFileRecord becomes its full
            // content.
            var file = new FileStream(materialFilePath, FileMode.Create);
            using (var writer = new StreamWriter(file))
            {
                for (var i = 0; i < newFileRecord.Count; i++)
                {
                    writer.Write(newFileRecord[i]);
                }
            }
            file.Close();
        }
        catch (System.Exception) { throw; }
    }

    /// <summary>
    /// This follows the same rewrite pattern as InsertOikemaMaterial, but for the [SB] line. There
    /// is no existence check, so a missing file throws from the StreamReader. The type row ends in
    /// ';'. Any trailing ';' is removed from the thickness line before appending. A thickness that
    /// is not positive is never appended.
    /// </summary>
    internal static void InsertOikemaEdgeBand(FileInfo materialFile, ParaFlexEdgeband material)
    {
        var file_name = materialFile.FullName;

        string str = null;
        var file_record = new List<string>();
        var new_file_record = new List<string>();

        var sr = new StreamReader(file_name);

        var readMaterialKnown = false;
        var readData = false;

        while ((str = sr.ReadLine()) != null)
        {
            file_record.Add(str);
        }
        sr.Close();

        for (var counter = 0; counter < file_record.Count; counter++)
        {
            if (!readData) { new_file_record.Add(file_record[counter] + "\n"); }

            if (counter < file_record.Count - 1 && file_record[counter + 1].ToLower() == "[types]; [texture]")
            {
                readMaterialKnown = true;
            }

            if (counter < file_record.Count - 1 && readMaterialKnown && string.IsNullOrEmpty(file_record[counter + 1]))
            {
                readMaterialKnown = false;
                // The trailing ';' makes the row split into four fields, which fills the four
                // slots OikemaEdgeBandReader expects. This row ends in "\r\n" while the others end
                // in "\n"; ReadLine treats both as line ends.
                new_file_record.Add(string.Format("{0}; {1}; {2};\r\n", material.MaterialName, material.Texture, material.Transparacy));
            }

            if (readData)
            {
                readData = false;
                var new_row = true;
                var row_data = string.Empty;

                var file_row = file_record[counter].Split(';');

                for (var i = 0; i < file_row.Length; i++)
                {
                    decimal this_value = default;
                    // This is the same duplicate test as for materials: decimal equality, with
                    // unparsable tokens counted as 0.
                    decimal.TryParse(file_row[i], m_LibraryNumberStyle, m_LibraryNumberCulture, out this_value);
                    if (this_value == material.Thickness) { new_row = false; break; }
                }

                if (new_row)
                {
                    // For example, "1.0 ; 2.0;" becomes "1.0 ; 2.0" before the append, so no empty
                    // field is left between the old and new values.
                    if (file_record[counter].TrimEnd().EndsWith(";"))
                    {
                        file_record[counter] = file_record[counter].TrimEnd();
                        file_record[counter] = file_record[counter].Remove(file_record[counter].Length - 1);
                    }

                    if (material.Thickness > decimal.Zero)
                    {
                        // The thickness text is produced with the library culture and followed by
                        // "; " and a trailing space, which the readers' NumberStyles.Number parse
                        // accepts.
                        row_data = $"{file_record[counter]}; {material.Thickness.ToString(m_LibraryNumberCulture):0.0} ";
                    }
                    else
                    {
                        row_data = file_record[counter] ?? string.Empty;
                    }
                }
                else
                {
                    row_data = file_record[counter];
                }

                new_file_record.Add(row_data + "\n");
            }

            // As in the material insert, the flag makes only the next line the thickness line that
            // is edited.
            if (counter < file_record.Count && file_record[counter].ToLower() == "[sb]")
            {
                readData = true;
            }
        }

        // The file is truncated and replaced by the rebuilt lines.
        var file = new FileStream(file_name, FileMode.Create);
        using (var writer = new StreamWriter(file))
        {
            for (var i = 0; i < new_file_record.Count; i++)
            {
                writer.Write(new_file_record[i]);
            }
        }
        file.Close();
    }

    /// <summary>
    /// find a material by name and thickness
    /// </summary>
    /// <param name="materialList">material library</param>
    /// <param name="material">material to find.</param>
    /// <returns>the material with all the properties.</returns>
    internal static ParaFlexMaterial FindOikemaMaterial(List<ParaFlexMaterial> materialList, ParaFlexMaterial material)
    {
        if (materialList == null || material == null) return null;

        return materialList.Find(item => item.MaterialName == material.MaterialName &&
                                         decimal.Round(item.Thickness, 2) == decimal.Round(material.Thickness, 2));
    }

    /// <summary>
    /// find a material by name
    /// </summary>
    /// <param name="materialList">material library</param>
    /// <param name="material">material to find.</param>
    /// <returns>the material with all the properties.</returns>
    internal static ParaFlexEdgeband FindOikemaEdgeBand(List<ParaFlexEdgeband> materialList, ParaFlexEdgeband material)
    {
        if (materialList == null || material == null) return null;
        return materialList.Find(item => item.MaterialName == material.MaterialName);
    }

    #region OIKEMA MATERIAL UTILITIES

    /// <summary>
    /// Given a material type and a root path, this method will return the file for it.
    /// </summary>
    /// <param name="rootPath">root path where the library file is held.</param>
    /// <param name="material">material type.</param>
    /// <returns>return the library [.DAT] file.</returns>
    internal static FileInfo GetOikemaMaterialLibraryFile(string rootPath, string material, int grain)
    {
        // Any non-zero grain, including a negative one, selects the "[G]" file.
        var grainSuffix = grain == 0 ? string.Empty : "[G]";
        var materialFile = Path.Combine(rootPath, Utility.ReplaceInvalidCharactersFileName(material) + grainSuffix + ".dat");
        FileInfo result;
        try
        {
            if (!Directory.Exists(rootPath))
            {
                // The message box blocks until the user closes it; only then is the folder
                // created.
                MessageBox.Show("Directory [" + rootPath + "] does not exist.It will be created");
                Directory.CreateDirectory(rootPath);
            }

            // A template is written only when the file is missing. An existing library is never
            // overwritten here.
            if (!File.Exists(materialFile))
            {
                result = CreateMaterialLibraryFile(rootPath, material, grain);
            }

            result = new FileInfo(materialFile);
        }
        catch (IOException e)
        {
            MessageBox.Show(e.Message);
            return null;
        }
        catch (Exception ex)
        {
            MessageBox.Show(ex.Message);
            return null;
        }
        return result;
    }

    /// <summary>
    /// Removes invalid characters from library names
    /// </summary>
    /// <param name="libraryName">Library name</param>
    /// <returns>Adjusted library name</returns>
    internal static string ReplaceInvalidCharactersLibraryName(string libraryName)
    {
        // The replacements run in order. "A----B" becomes "A--B" after "---", then "A-B". "A -- B"
        // becomes "A - B", then "A-B" once the spaces are removed.
        return Utility.ReplaceInvalidCharactersFileName(libraryName)
                .Replace("---", "-")
                .Replace("--", "-")
                .Replace(" ", "");
    }

    /// <summary>
    /// Given a material type and a root path, this method will return the file for it.
    /// </summary>
    /// <param name="rootPath">root path where the library file is held.</param>
    /// <param name="material">material type.</param>
    /// <returns>return the library [.DAT] file.</returns>
    internal static FileInfo GetOikemaEdgebandLibraryFile(string rootPath, string material)
    {
        var materialFile = Path.Combine(rootPath, Utility.ReplaceInvalidCharactersFileName(material) + ".dat");
        FileInfo result;

        try
        {
            if (!Directory.Exists(rootPath))
            {
                MessageBox.Show("Directory [" + rootPath + "] does not exist.It wil be created");
                Directory.CreateDirectory(rootPath);
            }

            if (!File.Exists(materialFile))
            {
                result = CreateEdgeLibraryFile(rootPath, material);
            }

            result = new FileInfo(materialFile);
        }
        catch (IOException e)
        {
            MessageBox.Show(e.Message);
            return null;
        }
        return result;
    }

    /// <summary>
    /// creates a dat file giving a name in a specific folder.
    /// </summary>
    /// <param name="rootPath">folder where is created.</param>
    /// <param name="material">the name to give to the file.</param>
    /// <returns></returns>
    internal static FileInfo CreateMaterialLibraryFile(string rootPath, string material, int grain)
    {
        // This must stay the same as the suffix rule in GetOikemaMaterialLibraryFile, or the
        // existence check there would never find this file.
        var grainSuffix = grain == 0 ? string.Empty : "[G]";

        // Uses the same name cleaning and "[G]" suffix rule as GetOikemaMaterialLibraryFile, so
        // the file name matches what that method checks for.
        var materialFile = Path.Combine(rootPath, Utility.ReplaceInvalidCharactersFileName(material) + grainSuffix + ".dat");

        var fileBuilder = new StringBuilder();
        fileBuilder.Append("#\r\n");
        fileBuilder.Append("# Material Definition File\r\n");
        fileBuilder.Append("# Prirevo Srl - www.panel-tools.example\r\n");
        fileBuilder.Append("#\r\n");
        fileBuilder.Append("#");
        fileBuilder.Append("#" + "\r\n");
        fileBuilder.Append("#" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        // The blank line after the header closes the section at once. It is also where
        // InsertOikemaMaterial places the first row.
        fileBuilder.Append("[Types]; [Texture]" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        // The default thickness of 18.0 is the line InsertOikemaMaterial extends.
        fileBuilder.Append("[S]" + "\r\n");
        fileBuilder.Append("18.0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[Price]" + "\r\n");
        fileBuilder.Append("18.0; 1" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[DM]" + "\r\n");
        fileBuilder.Append("650" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[UM]" + "\r\n");
        fileBuilder.Append("2" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[Discard]" + "\r\n");
        fileBuilder.Append("0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[GrainDirection]" + "\r\n");
        // The grain is written as a plain integer, which the reader's int.TryParse reads back.
        fileBuilder.Append($"{grain}\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[OveriDims]" + "\r\n");
        fileBuilder.Append("0; 0" + "\r\n");
        fileBuilder.Append("0; 0" + "\r\n");
        fileBuilder.Append("0; 0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");

        // write the file to disk.
        using (var fileStream = File.Create(materialFile)) { AddText(fileStream, fileBuilder.ToString()); }

        return new FileInfo(materialFile);
    }

    /// <summary>
    /// creates a dat file giving a name in a specific folder.
    /// </summary>
    /// <param name="rootPath">folder where is created.</param>
    /// <param name="material">the name to give to the file.</param>
    /// <returns></returns>
    internal static FileInfo CreateEdgeLibraryFile(string rootPath, string material)
    {
        var materialFile = Path.Combine(rootPath, Utility.ReplaceInvalidCharactersFileName(material) + ".dat");

        var fileBuilder = new StringBuilder();
        fileBuilder.Append("#\r\n");
        fileBuilder.Append("# Material Definition File\r\n");
        fileBuilder.Append("# Prirevo Srl - www.panel-tools.example\r\n");
        fileBuilder.Append("#\r\n");
        fileBuilder.Append("#" + "\r\n");
        fileBuilder.Append("#" + "\r\n");
        fileBuilder.Append("#" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[Types]; [Texture]" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[SB]" + "\r\n");
        // The two thicknesses parse as 1.0 and 2.0, because NumberStyles.Number accepts the space
        // before the ';'.
        fileBuilder.Append("1.0 ; 2.0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[Price]" + "\r\n");
        fileBuilder.Append("0.25; 1.0" + "\r\n");
        fileBuilder.Append("0.50; 2.0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[DM]" + "\r\n");
        fileBuilder.Append("0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[UM]" + "\r\n");
        fileBuilder.Append("0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[Discard]" + "\r\n");
        fileBuilder.Append("0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[GrainDirection]" + "\r\n");
        fileBuilder.Append("0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("[OveriDims]" + "\r\n");
        fileBuilder.Append("0; 0" + "\r\n");
        fileBuilder.Append("0; 0" + "\r\n");
        fileBuilder.Append("0; 0" + "\r\n");
        fileBuilder.Append("\r\n");
        fileBuilder.Append("\r\n");

        // write the file to disk.
        using (var fileStream = File.Create(materialFile)) { AddText(fileStream, fileBuilder.ToString()); }

        return new FileInfo(materialFile);
    }

    /// <summary>
    /// Tabs become four spaces, and the text is UTF-8 encoded and written at the stream's current
    /// position. The value must not be null. The stream is neither flushed nor closed here; the
    /// caller's using block does that.
    /// </summary>
    internal static void AddText(FileStream fileStream, string value)
    {
        if (fileStream == null)
        {
            throw new ArgumentNullException(nameof(fileStream));
        }

        var final_value = value.Replace("\t", "    ");
        var data = new UTF8Encoding(true).GetBytes(final_value);
        fileStream.Write(data, 0, data.Length);
    }

    /// <summary>
    /// This only acts on a component with children. Cut-with-body features and Ngon children are
    /// renamed with an "OKENOT " prefix, and every child carrying that marker is suppressed. The
    /// four edge band slots are then passed to okeQuery, and the marked children are restored. The
    /// list must hold at least four entries, because indexes 0 to 3 are read. The renames stay
    /// after the method ends.
    /// </summary>
    internal static void ApplyEdge(OKEQuery.OKEQuery okeQuery, IZElement izElement, List<ParaFlexEdgeband> edgbandBorderList)
    {
        // A null element or one that is not a component is ignored.
        if (izElement == null || !izElement.Type.Equals(eZElementType.ZComponent)) return;

        List<IZElement> list = new List<IZElement>();

        if (izElement.GetChildrenCount() > 0)
        {
            var children = (object[])izElement.GetChildren();
            for (int i = 0; i < izElement.GetChildrenCount(); i++)
            {
                var this_child = (IZElement)children[i];
                if (this_child.Type == eZElementType.eZElementType_Feature)
                {
                    // The marker test ignores case, so a child whose name already contains
                    // "okenot" in any casing is not prefixed again.
                    if (((IZFeature)this_child).OperationType == eZOperationType.zCutWithBody && !this_child.Name.ToLower().Contains("okenot"))
                    {
                        this_child.Name = "OKENOT " + this_child.Name;
                    }
                }
                else if (this_child.Type == eZElementType.ZNgon && !this_child.Name.ToLower().Contains("okenot"))
                {
                    this_child.Name = "OKENOT " + this_child.Name;
                }

                // Children marked before this call are suppressed too, not only the ones renamed
                // just now.
                if (this_child.Name.ToLower().Contains("okenot"))
                {
                    list.Add(this_child);
                    this_child.SetSuppressState(true);
                }
            }

            // These are parallel arrays, one slot per list entry in the same order. A null entry
            // becomes a zero thickness and empty strings.
            double[] thicknes = new double[4];
            string[] name = new string[4];
            string[] library = new string[4];
            string label = "SceneAnalyzer";

            if (edgbandBorderList[0] != null)
            {
                // The decimal thickness is cast to double for the CAD call.
                thicknes[0] = (double)edgbandBorderList[0].Thickness;
                name[0] = edgbandBorderList[0].MaterialName;
                library[0] = edgbandBorderList[0].MaterialGroup;
            }
            else { thicknes[0] = 0.0; name[0] = string.Empty; library[0] = string.Empty; }

            if (edgbandBorderList[1] != null)
            {
                thicknes[1] = (double)edgbandBorderList[1].Thickness;
                name[1] = edgbandBorderList[1].MaterialName;
                library[1] = edgbandBorderList[1].MaterialGroup;
            }
            else { thicknes[1] = 0.0; name[1] = string.Empty; library[1] = string.Empty; }

            if (edgbandBorderList[2] != null)
            {
                thicknes[2] = (double)edgbandBorderList[2].Thickness;
                name[2] = edgbandBorderList[2].MaterialName;
                library[2] = edgbandBorderList[2].MaterialGroup;
            }
            else { thicknes[2] = 0.0; name[2] = string.Empty; library[2] = string.Empty; }

            if (edgbandBorderList[3] != null)
            {
                thicknes[3] = (double)edgbandBorderList[3].Thickness;
                name[3] = edgbandBorderList[3].MaterialName;
                library[3] = edgbandBorderList[3].MaterialGroup;
            }
            else { thicknes[3] = 0.0; name[3] = string.Empty; library[3] = string.Empty; }

            // The label and the final argument of 1 are passed through unchanged.
            okeQuery.setOikemaPanelBorderInfo(izElement, label, name, library, thicknes, 1);

            // Every child suppressed above is unsuppressed again.
            foreach (var item in list) item.SetSuppressState(false);
        }
    }

    #endregion OIKEMA MATERIAL UTILITIES

    /// <summary>
    /// NumberStyles.Number accepts leading and trailing white space, a sign, one decimal point and
    /// thousands separators.
    /// </summary>
    private static readonly NumberStyles m_LibraryNumberStyle = NumberStyles.Number;
    /// <summary>
    /// A fixed en-GB culture uses '.' for decimals and ',' for groups, so parsing does not depend
    /// on the user's regional settings.
    /// </summary>
    private static readonly CultureInfo m_LibraryNumberCulture = CultureInfo.CreateSpecificCulture("en-GB");
}
