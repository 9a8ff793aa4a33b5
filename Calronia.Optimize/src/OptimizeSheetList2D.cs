/*
 * Collects the sheets of one optimization and names the collection after the material of its first
 * sheet, which ToString and the debugger display show. Add appends without checks, and List
 * returns the live internal list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Calronia.Optimize
{
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class OptimizeSheetList2D : IEnumerable
    {
        private List<Sheet2D> m_SheetList;

        public OptimizeSheetList2D()
        {
            this.m_SheetList = new List<Sheet2D>();
        }

        public void Add(Sheet2D sheet)
        {
            this.m_SheetList.Add(sheet);
        }

        public override string ToString()
        {
            return this.Material;
        }

        public string Material
        {
            get
            {
                // An empty list gives String.Empty; otherwise only the first sheet is read, so a
                // list of mixed materials reports the first sheet's material.
                if (m_SheetList.Count > 0)
                {
                    return this.m_SheetList[0].RawMaterial.Material;
                }
                return String.Empty;
            }
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return this.m_SheetList.GetEnumerator();
        }

        #endregion IEnumerable Members

        public List<Sheet2D> List
        {
            get { return m_SheetList; }
        }
    }
}
