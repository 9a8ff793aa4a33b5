/*
 * Wraps a List<Part1D> so parts can be added, counted and enumerated without generics. The List
 * property hands out the inner list itself, so changes made through it show in Count and in
 * enumeration. Add does no checks, so parts with the same Id are both kept, and Optimize1D's
 * lookups by Id then match the first.
 */
namespace Calronia.Optimize
{
    using System;
    using System.Diagnostics;
    using System.Collections.Generic;
    using System.Collections;

    [DebuggerDisplay("{ToString()}")]
	public class PartList1D : IEnumerable
    {
        private List<Part1D> m_PartList;
        
        public PartList1D()
        {
            m_PartList = new List<Part1D>();
        }

        public void Add(Part1D part)
        {
            m_PartList.Add(part);
        }

        #region IEnumerable Members

        public IEnumerator GetEnumerator()
        {
            return m_PartList.GetEnumerator();
        }

        #endregion

        public Int32 Count
        {
            get { return m_PartList.Count; }
        }

        public List<Part1D> List
        {
            get
            {
                return m_PartList;
            }
        }

    }
}
