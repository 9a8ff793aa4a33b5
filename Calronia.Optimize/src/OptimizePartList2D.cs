/*
 * Holds the 2D parts in a List and exposes it two ways: as a non-generic IEnumerable for foreach,
 * and through the List property, which Browsable(false) hides from property grids. Add appends
 * with no check for null or duplicates.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace Calronia.Optimize
{
    public class OptimizePartList2D : IEnumerable
    {
        private List<OptimizePart2D> m_OptimizePartList;

        public OptimizePartList2D()
        {
            this.m_OptimizePartList = new List<OptimizePart2D>();
        }

        public void Add(OptimizePart2D optimizePart)
        {
            this.m_OptimizePartList.Add(optimizePart);
        }

        /// <summary>
        /// Hands out the list's own enumerator, so foreach yields object items and changing the
        /// list during a loop throws.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return this.m_OptimizePartList.GetEnumerator();
        }

        /// <summary>
        /// Returns the live internal list, not a copy.
        /// </summary>
        [Browsable(false)]
        public List<OptimizePart2D> List
        {
            get { return m_OptimizePartList; }
        }
    }
}
