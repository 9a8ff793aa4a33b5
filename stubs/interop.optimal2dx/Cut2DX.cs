// Stand-in for the outside 2D cutting engine (a COM server that can't be had here), written from the
// calls Calronia.Optimize makes: a small guillotine packer. Sizes are int hundredths of a millimetre;
// x runs along the sheet length, y along its width, from the top-left corner of the untrimmed sheet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace interop.optimal2dx
{
    public class Cut2DX
    {
        private class Rect { public int X, Y, W, H, Stage; }

        private class Sheet
        {
            public int Repository;
            public List<int[]> Parts = new List<int[]>();   // x1, y1, x2, y2, demand index
            public List<Rect> Free = new List<Rect>();
            public List<int[]> Cuts = new List<int[]>();    // x1, y1, x2, y2, stage
        }

        private int[][] m_Demand = new int[0][];            // length, width, may rotate, external id
        private int[][] m_Repository = new int[0][];        // length, width, trims top, left, bottom, right, external id, priority, reserved
        private List<Sheet> m_Result = new List<Sheet>();
        private volatile bool m_Stop;

        public event Action OnFinish;
        public event Action OnProgress;

        /// <summary>Blade width (kerf).</summary>
        public int CutThickness { get; set; }
        /// <summary>Number of packing passes, each with another order of the pieces.</summary>
        public int OptimizationLevel { get; set; }
        public int RandomSeed { get; set; }
        /// <summary>2 cuts in stages (strips, then pieces across them); otherwise each cut direction is chosen freely.</summary>
        public int GuillotineType { get; set; }

        public int NumberOfDemandPieces
        {
            get { return m_Demand.Length; }
            set { Array.Resize(ref m_Demand, value); m_Result = new List<Sheet>(); }
        }

        public int NumberOfRepositoryPieces
        {
            get { return m_Repository.Length; }
            set { Array.Resize(ref m_Repository, value); m_Result = new List<Sheet>(); }
        }

        public void SetDemandPiece(int index, int length, int width, int rotate, int externalId, int reserved)
        {
            m_Demand[index] = new[] { length, width, rotate, externalId };
        }

        public void SetRepositoryPiece(int index, int length, int width, int trimTop, int trimLeft, int trimBottom, int trimRight, int externalId, int priority, int reserved)
        {
            m_Repository[index] = new[] { length, width, trimTop, trimLeft, trimBottom, trimRight, externalId, priority, reserved };
        }

        /// <summary>Only asks the run to end; it keeps the best layout found so far and still raises OnFinish.</summary>
        public void Stop()
        {
            m_Stop = true;
        }

        /// <summary>
        /// Packs the pieces once per pass and keeps the best layout: fewest unplaced area, then least
        /// sheet area used, then the largest leftover. Runs on the calling thread.
        /// </summary>
        public void Start()
        {
            m_Stop = false;
            Random random = new Random(RandomSeed);
            List<Sheet> best = new List<Sheet>();
            double[] bestScore = null;
            for (int pass = 0; pass < Math.Max(1, OptimizationLevel) && !m_Stop; pass++)
            {
                // The first pass takes the pieces longest side first; later ones shuffle by area.
                List<int> order = pass == 0
                    ? Enumerable.Range(0, m_Demand.Length).OrderByDescending(i => Math.Max(m_Demand[i][0], m_Demand[i][1])).ThenByDescending(i => Area(m_Demand[i][0], m_Demand[i][1])).ToList()
                    : Enumerable.Range(0, m_Demand.Length).OrderByDescending(i => Area(m_Demand[i][0], m_Demand[i][1]) * (0.6 + 0.8 * random.NextDouble())).ToList();
                List<Sheet> sheets = Pack(order, pass % 2 == 1, pass % 4 < 2);
                double[] score = Score(sheets);
                if (bestScore == null || Better(score, bestScore))
                {
                    best = sheets;
                    bestScore = score;
                }
                if (OnProgress != null) OnProgress();
            }
            m_Result = best;
            if (OnFinish != null) OnFinish();
        }

        private static double Area(int w, int h)
        {
            return (double)w * h;
        }

        private List<Sheet> Pack(List<int> order, bool largestSheetFirst, bool keepLargerRest)
        {
            List<Sheet> sheets = new List<Sheet>();
            List<int> unused = Enumerable.Range(0, m_Repository.Length).Where(j => m_Repository[j] != null)
                .OrderBy(j => m_Repository[j][7]).ThenBy(j => Area(m_Repository[j][0], m_Repository[j][1]) * (largestSheetFirst ? -1 : 1)).ToList();
            foreach (int i in order)
            {
                Sheet target = null;
                Rect free = null;
                bool rotated = false;
                // Best area fit over the leftovers of the sheets already in use.
                foreach (Sheet sheet in sheets)
                    foreach (Rect f in sheet.Free)
                        for (int r = 0; r < 2; r++)
                            if (Fits(i, f, r == 1) && (free == null || Area(f.W, f.H) < Area(free.W, free.H)))
                            {
                                target = sheet; free = f; rotated = r == 1;
                            }
                // Else the next unused sheet the piece fits on; a piece that fits on none stays unplaced.
                for (int u = 0; target == null && u < unused.Count; u++)
                {
                    Sheet sheet = Open(unused[u]);
                    if (sheet.Free.Count == 0 || !(Fits(i, sheet.Free[0], false) || Fits(i, sheet.Free[0], true))) continue;
                    target = sheet; free = sheet.Free[0]; rotated = !Fits(i, free, false);
                    sheets.Add(sheet);
                    unused.RemoveAt(u);
                }
                if (target != null) Place(target, free, i, rotated, keepLargerRest);
            }
            return sheets;
        }

        private bool Fits(int i, Rect f, bool rotated)
        {
            int[] d = m_Demand[i];
            if (rotated && d[2] == 0) return false;
            return (rotated ? d[1] : d[0]) <= f.W && (rotated ? d[0] : d[1]) <= f.H;
        }

        /// <summary>A sheet with its usable area inside the trims and the cuts that take the trims off.</summary>
        private Sheet Open(int j)
        {
            int[] r = m_Repository[j];
            int k = CutThickness, top = r[2], left = r[3], bottom = r[1] - r[4], right = r[0] - r[5];
            Sheet sheet = new Sheet { Repository = j };
            if (right > left && bottom > top) sheet.Free.Add(new Rect { X = left, Y = top, W = right - left, H = bottom - top });
            // The long edges first over the whole length, then the ends between them; each kerf lies in its trim.
            if (r[2] > 0) sheet.Cuts.Add(new[] { 0, top - k / 2, r[0], top - k / 2, 0 });
            if (r[4] > 0) sheet.Cuts.Add(new[] { 0, bottom + k / 2, r[0], bottom + k / 2, 0 });
            if (r[3] > 0) sheet.Cuts.Add(new[] { left - k / 2, top, left - k / 2, bottom, 0 });
            if (r[5] > 0) sheet.Cuts.Add(new[] { right + k / 2, top, right + k / 2, bottom, 0 });
            return sheet;
        }

        /// <summary>
        /// Puts the piece in the top-left corner of the leftover and cuts it free with two guillotine
        /// cuts: the first runs through the whole leftover, the second only along the piece.
        /// </summary>
        private void Place(Sheet sheet, Rect f, int i, bool rotated, bool keepLargerRest)
        {
            int w = m_Demand[i][rotated ? 1 : 0], h = m_Demand[i][rotated ? 0 : 1];
            sheet.Free.Remove(f);
            sheet.Parts.Add(new[] { f.X, f.Y, f.X + w, f.Y + h, i });
            bool horizontalFirst = GuillotineType == 2 ? f.Stage % 2 == 0 : ((f.W - w) < (f.H - h)) == keepLargerRest;
            if (horizontalFirst)
            {
                Split(sheet, f.X, f.Y + h, f.W, f.H - h, false, f.Stage);
                Split(sheet, f.X + w, f.Y, f.W - w, h, true, f.Stage + 1);
            }
            else
            {
                Split(sheet, f.X + w, f.Y, f.W - w, f.H, true, f.Stage);
                Split(sheet, f.X, f.Y + h, w, f.H - h, false, f.Stage + 1);
            }
        }

        /// <summary>Cuts off the strip (x, y, w, h) along its left (vertical) or top edge; the kerf is taken from the strip.</summary>
        private void Split(Sheet sheet, int x, int y, int w, int h, bool vertical, int stage)
        {
            if (w <= 0 || h <= 0) return;
            int k = CutThickness;
            sheet.Cuts.Add(vertical ? new[] { x + k / 2, y, x + k / 2, y + h, stage + 1 } : new[] { x, y + k / 2, x + w, y + k / 2, stage + 1 });
            if (vertical && w > k) sheet.Free.Add(new Rect { X = x + k, Y = y, W = w - k, H = h, Stage = stage });
            if (!vertical && h > k) sheet.Free.Add(new Rect { X = x, Y = y + k, W = w, H = h - k, Stage = stage });
        }

        private double[] Score(List<Sheet> sheets)
        {
            double unplaced = m_Demand.Sum(d => Area(d[0], d[1])) - sheets.Sum(s => s.Parts.Sum(p => Area(p[2] - p[0], p[3] - p[1])));
            double used = sheets.Sum(s => Area(m_Repository[s.Repository][0], m_Repository[s.Repository][1]));
            double largestRest = sheets.SelectMany(s => s.Free).Select(f => Area(f.W, f.H)).DefaultIfEmpty(0).Max();
            return new[] { unplaced, used, -largestRest };
        }

        private static bool Better(double[] a, double[] b)
        {
            for (int n = 0; n < a.Length; n++)
                if (a[n] != b[n]) return a[n] < b[n];
            return false;
        }

        #region Results
        public int TotalNumberOfUtilizedRepositoryPieces
        {
            get { return m_Result.Count; }
        }

        /// <summary>Placed part area in percent of the whole sheet.</summary>
        public void SurfaceCovered(int sheet, out double surfaceCovered, out int repositoryIndex, out int repositoryInstance)
        {
            Sheet s = m_Result[sheet];
            int[] r = m_Repository[s.Repository];
            surfaceCovered = 100.0 * s.Parts.Sum(p => Area(p[2] - p[0], p[3] - p[1])) / Area(r[0], r[1]);
            repositoryIndex = s.Repository;
            repositoryInstance = 0;
        }

        public void GetRepositoryPiece(int index, out int length, out int width, out int trimTop, out int trimLeft, out int trimBottom, out int trimRight, out int externalId, out int priority, out int reserved)
        {
            int[] r = m_Repository[index];
            length = r[0]; width = r[1]; trimTop = r[2]; trimLeft = r[3]; trimBottom = r[4]; trimRight = r[5];
            externalId = r[6]; priority = r[7]; reserved = r[8];
        }

        public void NumberOfUtilizedDemandPieces(int sheet, out int count, out int repositoryIndex, out int repositoryInstance)
        {
            count = m_Result[sheet].Parts.Count;
            repositoryIndex = m_Result[sheet].Repository;
            repositoryInstance = 0;
        }

        public void GetUtilizedDemandPiece(int sheet, int piece, out int x1, out int y1, out int x2, out int y2, out int demandIndex, out int repositoryIndex, out int quantity, out int repositoryExternalId, out int demandExternalId)
        {
            Sheet s = m_Result[sheet];
            int[] p = s.Parts[piece];
            x1 = p[0]; y1 = p[1]; x2 = p[2]; y2 = p[3];
            demandIndex = p[4];
            repositoryIndex = s.Repository;
            quantity = 1;
            repositoryExternalId = m_Repository[s.Repository][6];
            demandExternalId = m_Demand[p[4]][3];
        }

        public void NumberOfWastePieces(int sheet, out int count, out int repositoryIndex, out int repositoryInstance)
        {
            count = m_Result[sheet].Free.Count;
            repositoryIndex = m_Result[sheet].Repository;
            repositoryInstance = 0;
        }

        public void GetWastePiece(int sheet, int piece, out int x1, out int y1, out int x2, out int y2, out int repositoryIndex, out int repositoryInstance)
        {
            Rect f = m_Result[sheet].Free[piece];
            x1 = f.X; y1 = f.Y; x2 = f.X + f.W; y2 = f.Y + f.H;
            repositoryIndex = m_Result[sheet].Repository;
            repositoryInstance = 0;
        }

        public void NumberOfCuttings(int sheet, out int count, out int repositoryIndex, out int repositoryInstance)
        {
            count = m_Result[sheet].Cuts.Count;
            repositoryIndex = m_Result[sheet].Repository;
            repositoryInstance = 0;
        }

        public void GetCut(int sheet, int cut, out int x1, out int y1, out int x2, out int y2, out int stage, out int repositoryIndex, out int repositoryExternalId)
        {
            int[] c = m_Result[sheet].Cuts[cut];
            x1 = c[0]; y1 = c[1]; x2 = c[2]; y2 = c[3]; stage = c[4];
            repositoryIndex = m_Result[sheet].Repository;
            repositoryExternalId = m_Repository[repositoryIndex][6];
        }
        #endregion
    }
}
