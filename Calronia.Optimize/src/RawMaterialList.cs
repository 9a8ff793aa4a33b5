/*
 * Plain container for raw materials. Add appends, GetEnumerator yields the items as object in
 * insertion order, and List exposes the same List<RawMaterial>.
 */
using System.Collections;
using System.Collections.Generic;

namespace Calronia.Optimize
{
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class RawMaterialList : IEnumerable
    {
        private List<RawMaterial> m_RawMaterialList;

        public RawMaterialList()
        {
            m_RawMaterialList = new List<RawMaterial>();
        }

        public void Add(RawMaterial rawMaterial)
        {
            this.m_RawMaterialList.Add(rawMaterial);
        }

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return this.m_RawMaterialList.GetEnumerator();
        }

        #endregion IEnumerable Members

        /// <summary>
        /// No copy is made, so edits through this list change the collection itself.
        /// </summary>
        public List<RawMaterial> List
        {
            get { return m_RawMaterialList; }
        }
    }
}
