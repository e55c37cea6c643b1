using System.Globalization;

namespace LandMapRLibrary
{
    /// <summary>
    /// Landform modeller for one elevation grid. Run reads the source elevations (a header line, then
    /// one value a line, row by row from the top, -9999 for no data), fills the pits that are too small
    /// or too shallow to keep, routes flow cell to cell (D8), works out slope, curvature and the relief
    /// to the nearest stream, crest, pit and peak, rates each cell against the fuzzy landform classes
    /// of F_NAME and writes the dem, Relz_all and condensed landform tables.
    /// </summary>
    public class LandMapR
    {
        private const double NoData = -9999;
        private const double DegreesPer100m = 100 * 180 / Math.PI;
        private static readonly int[] DR = { -1, -1, -1, 0, 0, 1, 1, 1 };
        private static readonly int[] DC = { -1, 0, 1, -1, 1, -1, 0, 1 };

        /// <summary>
        /// Attribute, shape (1 rises to full membership at B and above, -1 falls from B, 0 peaks at B),
        /// central value B and dispersion D of each fuzzy class, in CLASS_OUT order.
        /// </summary>
        private static readonly (ATTR_IN Attr, int Shape, double B, double D)[] Facets =
        {
            (ATTR_IN.PROF, 1, 10, 5), (ATTR_IN.PROF, -1, -10, 5), (ATTR_IN.PROF, 0, 0, 10),
            (ATTR_IN.PLAN, 1, 10, 5), (ATTR_IN.PLAN, -1, -10, 5), (ATTR_IN.PLAN, 0, 0, 10),
            (ATTR_IN.QWETI, 1, 7, 2), (ATTR_IN.QWETI, -1, 0.5, 2),
            (ATTR_IN.SLOPE, -1, 0.5, 1.5), (ATTR_IN.SLOPE, 1, 2, 1),
            (ATTR_IN.PCTZ2ST, 1, 90, 10), (ATTR_IN.PCTZ2ST, 0, 50, 10), (ATTR_IN.PCTZ2ST, -1, 10, 10),
            (ATTR_IN.PCTZ2PIT, 1, 90, 10), (ATTR_IN.PCTZ2PIT, 0, 50, 10), (ATTR_IN.PCTZ2PIT, -1, 5, 10),
            (ATTR_IN.Z2PIT, 1, 1, 0.5)
        };

        /// <summary>
        /// The fuzzy classes that make up each landform, in F_NAME order; a landform's membership is
        /// the mean of theirs.
        /// </summary>
        private static readonly CLASS_OUT[][] Rules =
        {
            new[] { CLASS_OUT.NEAR_PEAK, CLASS_OUT.NEAR_DIV, CLASS_OUT.NEAR_LEVEL },
            new[] { CLASS_OUT.NEAR_PEAK, CLASS_OUT.NEAR_DIV, CLASS_OUT.CONVEX_D, CLASS_OUT.CONVEX_A },
            new[] { CLASS_OUT.NEAR_DIV, CLASS_OUT.CONCAVE_D, CLASS_OUT.CONCAVE_A, CLASS_OUT.HI_ABOVE },
            new[] { CLASS_OUT.NEAR_HALF, CLASS_OUT.NEAR_MID, CLASS_OUT.REL_STEEP, CLASS_OUT.PLANAR_D, CLASS_OUT.PLANAR_A },
            new[] { CLASS_OUT.NEAR_HALF, CLASS_OUT.NEAR_MID, CLASS_OUT.REL_STEEP, CLASS_OUT.CONVEX_A },
            new[] { CLASS_OUT.NEAR_HALF, CLASS_OUT.NEAR_MID, CLASS_OUT.REL_STEEP, CLASS_OUT.CONCAVE_A },
            new[] { CLASS_OUT.NEAR_HALF, CLASS_OUT.NEAR_MID, CLASS_OUT.NEAR_LEVEL, CLASS_OUT.PLANAR_D },
            new[] { CLASS_OUT.NEAR_HALF, CLASS_OUT.NEAR_LEVEL, CLASS_OUT.CONVEX_D, CLASS_OUT.CONCAVE_A },
            new[] { CLASS_OUT.NEAR_HALF, CLASS_OUT.NEAR_LEVEL, CLASS_OUT.CONCAVE_D, CLASS_OUT.CONCAVE_A, CLASS_OUT.HI_ABOVE },
            new[] { CLASS_OUT.NEAR_CHAN, CLASS_OUT.CONCAVE_D, CLASS_OUT.PLANAR_A, CLASS_OUT.REL_STEEP },
            new[] { CLASS_OUT.NEAR_CHAN, CLASS_OUT.PLANAR_D, CLASS_OUT.PLANAR_A, CLASS_OUT.LOW_WI },
            new[] { CLASS_OUT.NEAR_CHAN, CLASS_OUT.CONVEX_A, CLASS_OUT.PLANAR_D },
            new[] { CLASS_OUT.NEAR_CHAN, CLASS_OUT.CONVEX_D, CLASS_OUT.CONVEX_A },
            new[] { CLASS_OUT.NEAR_CHAN, CLASS_OUT.NEAR_PIT, CLASS_OUT.NEAR_LEVEL, CLASS_OUT.HIGH_WI },
            new[] { CLASS_OUT.NEAR_PIT, CLASS_OUT.CONCAVE_D, CLASS_OUT.CONCAVE_A, CLASS_OUT.HIGH_WI }
        };

        private readonly LandMapROptions _options;
        private int _rows, _cols;
        private double[] _z;
        private bool[] _missing;

        public LandMapR(LandMapROptions options)
        {
            _options = options;
        }

        public LandMapRResult Run()
        {
            var result = new LandMapRResult();
            try
            {
                _rows = _options.Rows;
                _cols = _options.Columns;
                ReadSource();
                Model(result);
                result.Success = true;
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }

            return result;
        }

        private void ReadSource()
        {
            var values = new List<double>();
            foreach (string line in File.ReadLines(_options.InputFilePath).Skip(1))
            {
                string item = line.Trim().TrimEnd(',');
                if (item.Length > 0) values.Add(double.Parse(item, NumberStyles.Float, CultureInfo.CurrentCulture));
            }

            if (values.Count != _rows * _cols)
                throw new InvalidDataException($"{_options.InputFilePath} holds {values.Count} elevations; a grid of {_rows} x {_cols} needs {_rows * _cols}.");
            _z = values.ToArray();
            _missing = _z.Select(v => v == NoData || double.IsNaN(v)).ToArray();
        }

        /// <summary>
        /// The neighbour of cell i in direction k (NW, N, NE, W, E, SW, S, SE), or -1 off the grid or on no data.
        /// </summary>
        private int Nb(int i, int k)
        {
            int r = i / _cols + DR[k], c = i % _cols + DC[k];
            if (r < 0 || c < 0 || r >= _rows || c >= _cols) return -1;
            int n = r * _cols + c;
            return _missing[n] ? -1 : n;
        }

        private double Dist(int k) => _options.GridSize * (DR[k] != 0 && DC[k] != 0 ? Math.Sqrt(2) : 1);

        /// <summary>
        /// The neighbour with the steepest fall (sign 1) or rise (sign -1) on surface s, or i itself.
        /// </summary>
        private int Steepest(double[] s, int i, int sign)
        {
            int best = i;
            double bestGrade = 0;
            for (int k = 0; k < 8; k++)
            {
                int n = Nb(i, k);
                if (n < 0) continue;
                double grade = sign * (s[i] - s[n]) / Dist(k);
                if (grade > bestGrade) { bestGrade = grade; best = n; }
            }

            return best;
        }

        private void Model(LandMapRResult result)
        {
            int n = _z.Length;
            double cellArea = _options.GridSize * _options.GridSize;
            var cells = Enumerable.Range(0, n).Where(i => !_missing[i]).ToArray();
            var edge = new bool[n];
            foreach (int i in cells)
            {
                int r = i / _cols, c = i % _cols;
                edge[i] = r == 0 || c == 0 || r == _rows - 1 || c == _cols - 1 || Enumerable.Range(0, 8).Any(k => Nb(i, k) < 0);
            }

            // Priority flood from the edges: fill[] is the lowest level a drop can drain out at, and
            // parent[] the cell the flood came from, which is the way out across a flat.
            var fill = (double[])_z.Clone();
            var parent = Enumerable.Repeat(-1, n).ToArray();
            var seen = new bool[n];
            var queue = new PriorityQueue<int, (double, long)>();
            long tick = 0;
            foreach (int i in cells.Where(i => edge[i]))
            {
                seen[i] = true;
                queue.Enqueue(i, (_z[i], tick++));
            }

            while (queue.TryDequeue(out int c, out _))
            {
                for (int k = 0; k < 8; k++)
                {
                    int nb = Nb(c, k);
                    if (nb < 0 || seen[nb]) continue;
                    seen[nb] = true;
                    fill[nb] = Math.Max(_z[nb], fill[c]);
                    parent[nb] = c;
                    queue.Enqueue(nb, (fill[nb], tick++));
                }
            }

            // Depressions: joined cells lying below their fill level. Those at least PitArea cells and
            // PitDepth deep stay as pits, the rest are filled.
            var dep = Enumerable.Repeat(-1, n).ToArray();
            var depArea = new List<int>();
            var depVol = new List<double>();
            var kept = new List<bool>();
            foreach (int s in cells)
            {
                if (dep[s] >= 0 || fill[s] - _z[s] <= 1e-9) continue;
                int id = depArea.Count;
                double depth = 0, vol = 0;
                int area = 0;
                var stack = new Stack<int>();
                stack.Push(s);
                dep[s] = id;
                while (stack.Count > 0)
                {
                    int c = stack.Pop();
                    area++;
                    depth = Math.Max(depth, fill[c] - _z[c]);
                    vol += (fill[c] - _z[c]) * cellArea;
                    for (int k = 0; k < 8; k++)
                    {
                        int nb = Nb(c, k);
                        if (nb < 0 || dep[nb] >= 0 || fill[nb] - _z[nb] <= 1e-9) continue;
                        dep[nb] = id;
                        stack.Push(nb);
                    }
                }

                depArea.Add(area);
                depVol.Add(vol);
                kept.Add(area >= _options.PitArea && depth >= _options.PitDepth);
            }

            bool InKeptPit(int i) => dep[i] >= 0 && kept[dep[i]];
            var w = cells.Aggregate(new double[n], (a, i) => { a[i] = InKeptPit(i) ? _z[i] : fill[i]; return a; });

            // Flow: steepest fall on the filled surface; a flat drains the way the flood came, a kept
            // pit's lowest cell and an edge cell with no lower neighbour receive their own flow.
            var rec = new int[n];
            foreach (int i in cells)
            {
                rec[i] = Steepest(w, i, 1);
                if (rec[i] == i && !InKeptPit(i) && parent[i] >= 0) rec[i] = parent[i];
            }

            // Upslope cell counts, upstream cells first.
            var indeg = new int[n];
            var up = new int[n];
            foreach (int i in cells) { up[i] = 1; if (rec[i] != i) indeg[rec[i]]++; }
            var order = new List<int>(cells.Length);
            var ready = new Queue<int>(cells.Where(i => indeg[i] == 0));
            while (ready.Count > 0)
            {
                int c = ready.Dequeue();
                order.Add(c);
                if (rec[c] == c) continue;
                up[rec[c]] += up[c];
                if (--indeg[rec[c]] == 0) ready.Enqueue(rec[c]);
            }

            // Downstream cells first: the pit (or outlet) each cell drains to and the first channel cell on the way.
            var pit = new int[n];
            var stream = new int[n];
            var nStream = new int[n];
            for (int j = order.Count - 1; j >= 0; j--)
            {
                int c = order[j];
                pit[c] = rec[c] == c ? c : pit[rec[c]];
                bool isStream = up[c] >= _options.UpslopeArea || rec[c] == c;
                stream[c] = isStream ? c : stream[rec[c]];
                nStream[c] = isStream ? 0 : nStream[rec[c]] + 1;
            }

            // Local sheds: where each cell drains on the unfilled surface.
            var byZ = cells.OrderBy(i => _z[i]).ToArray();
            var rawPit = new int[n];
            var rawShedArea = new int[n];
            foreach (int c in byZ)
            {
                int r = Steepest(_z, c, 1);
                rawPit[c] = r == c ? c : rawPit[r];
                rawShedArea[rawPit[c]]++;
            }

            // Uphill: the peak each cell climbs to, and the first crest (a cell that at least
            // DownslopeArea cells climb through) on the way.
            var urec = new int[n];
            var uacc = new int[n];
            foreach (int c in cells) { urec[c] = Steepest(_z, c, -1); uacc[c] = 1; }
            foreach (int c in byZ) if (urec[c] != c) uacc[urec[c]] += uacc[c];
            var peak = new int[n];
            var nPeak = new int[n];
            var crest = new int[n];
            var nCrest = new int[n];
            for (int j = byZ.Length - 1; j >= 0; j--)
            {
                int c = byZ[j], u = urec[c];
                bool top = u == c;
                peak[c] = top ? c : peak[u];
                nPeak[c] = top ? 0 : nPeak[u] + 1;
                bool isCrest = top || uacc[c] >= _options.DownslopeArea;
                crest[c] = isCrest ? c : crest[u];
                nCrest[c] = isCrest ? 0 : nCrest[u] + 1;
            }

            var shedMax = new double[n];
            var shedMin = new double[n];
            Array.Fill(shedMax, double.MinValue);
            Array.Fill(shedMin, double.MaxValue);
            foreach (int c in cells)
            {
                shedMax[pit[c]] = Math.Max(shedMax[pit[c]], _z[c]);
                shedMin[pit[c]] = Math.Min(shedMin[pit[c]], _z[c]);
            }

            var shedNow = new int[n];
            var shedNo = new int[n];
            int sheds = 0, rawSheds = 0;
            foreach (int c in cells)
            {
                if (rec[c] == c) shedNow[c] = ++sheds;
                if (rawPit[c] == c) shedNo[c] = ++rawSheds;
            }

            string TablePath(string table) => Path.Combine(_options.OutputDirectory, _options.OutputFilePrefix + table);
            result.DemPath = TablePath("dem.csv");
            result.RelzAllPath = TablePath("Relz_all.csv");
            result.CondensedLSMFuzzyClassesPath = TablePath("_Condensed_LSM_fuzzy_classes.csv");
            using var demWriter = new StreamWriter(result.DemPath);
            using var relzWriter = new StreamWriter(result.RelzAllPath);
            using var lsmWriter = new StreamWriter(result.CondensedLSMFuzzyClassesPath);
            demWriter.WriteLine("Easting,Northing,SeqNo,Row,Col,Elev,Ddir,Drec,Upslope,ShedNo,ShedNow,Missing,Edge,Vol2Fl,Mm2fl,PArea");
            relzWriter.WriteLine("Easting,Northing,SeqNo,Z2ST,Z2CR,Z2PIT,Z2PEAK,Z2TOP,ZCR2ST,ZPIT2PEAK,ZTOP2PIT,PCTZ2ST,PCTZ2PIT,PCTZ2TOP,PMIN2MAX,N2ST,N2CR,N2PEAK");
            lsmWriter.WriteLine("Easting,Northing,SeqNo,Missing,MaxClass,MaxCode,MaxValue,IDNo,LandForms4Code");
            for (int i = 0; i < n; i++)
            {
                int r = i / _cols, c = i % _cols;
                string head = Csv(_options.XLLCorner + c * _options.GridSize, _options.YLLCorner + (_rows - 1 - r) * _options.GridSize, i + 1);
                if (_missing[i])
                {
                    demWriter.WriteLine(head + "," + Csv(r + 1, c + 1, NoData, 0, 0, 0, 0, 0, true, false, 0, 0, 0));
                    relzWriter.WriteLine(head + string.Concat(Enumerable.Repeat(",0", 15)));
                    lsmWriter.WriteLine(head + "," + Csv(true, "NA", 0, 0, "INVALID", 0));
                    continue;
                }

                int d = dep[rawPit[i]];
                double vol = d >= 0 ? depVol[d] : 0;
                demWriter.WriteLine(head + "," + Csv(r + 1, c + 1, _z[i], Direction(i, rec[i]), rec[i] + 1, up[i], shedNo[rawPit[i]], shedNow[pit[i]], false, edge[i],
                    vol, vol / (rawShedArea[rawPit[i]] * cellArea) * 1000, d >= 0 ? depArea[d] : 0));

                double z2st = _z[i] - _z[stream[i]], z2cr = _z[crest[i]] - _z[i], z2pit = _z[i] - _z[pit[i]], z2peak = _z[peak[i]] - _z[i];
                double z2top = shedMax[pit[i]] - _z[i], ztop2pit = shedMax[pit[i]] - _z[pit[i]];
                double pctz2st = Pct(z2st, z2st + z2cr), pctz2pit = Pct(z2pit, z2pit + z2peak);
                relzWriter.WriteLine(head + "," + Csv(z2st, z2cr, z2pit, z2peak, z2top, z2st + z2cr, z2pit + z2peak, ztop2pit, pctz2st, pctz2pit, Pct(z2top, ztop2pit),
                    Pct(_z[i] - shedMin[pit[i]], shedMax[pit[i]] - shedMin[pit[i]]), nStream[i], nCrest[i], nPeak[i]));

                var (slope, prof, plan) = Form(i);
                double qweti = Math.Log(up[i] * _options.GridSize / Math.Max(slope / 100, 0.001));
                double[] attr = { prof, plan, qweti, slope, pctz2st, pctz2pit, z2pit };
                double[] facet = Facets.Select(f => Membership(attr[(int)f.Attr], f.Shape, f.B, f.D)).ToArray();
                double[] form = Rules.Select(rule => rule.Average(o => facet[(int)o])).ToArray();
                int best = Array.IndexOf(form, form.Max());
                int code = best + 1;
                lsmWriter.WriteLine(head + "," + Csv(false, (F_NAME)best, code, (int)Math.Round(form[best] * 100), code, best < 3 ? 1 : best < 9 ? 2 : best < 13 ? 3 : 4));
            }
        }

        /// <summary>
        /// Slope (percent), profile and plan curvature (degrees per 100 m, convex positive) from the
        /// 3 x 3 window around cell i; a neighbour off the grid or on no data takes the cell's own value.
        /// </summary>
        private (double Slope, double Prof, double Plan) Form(int i)
        {
            double Z(int k) { int nb = Nb(i, k); return nb < 0 ? _z[i] : _z[nb]; }
            double l = _options.GridSize;
            double d = ((Z(3) + Z(4)) / 2 - _z[i]) / (l * l);
            double e = ((Z(1) + Z(6)) / 2 - _z[i]) / (l * l);
            double f = (-Z(0) + Z(2) + Z(5) - Z(7)) / (4 * l * l);
            double g = (Z(4) - Z(3)) / (2 * l);
            double h = (Z(1) - Z(6)) / (2 * l);
            double p = g * g + h * h;
            if (p == 0) return (0, -(d + e) * DegreesPer100m, -(d + e) * DegreesPer100m);
            return (100 * Math.Sqrt(p), -2 * (d * g * g + e * h * h + f * g * h) / p * DegreesPer100m, -2 * (d * h * h + e * g * g - f * g * h) / p * DegreesPer100m);
        }

        private static double Membership(double x, int shape, double b, double d)
        {
            if ((shape > 0 && x >= b) || (shape < 0 && x <= b)) return 1;
            return 1 / (1 + Math.Pow((x - b) / d, 2));
        }

        /// <summary>
        /// Keypad direction of the receiving cell: 7 8 9 / 4 5 6 / 1 2 3 with north up, 5 for a pit.
        /// </summary>
        private int Direction(int i, int receiver) => (1 - (receiver / _cols - i / _cols)) * 3 + (receiver % _cols - i % _cols) + 2;

        private static double Pct(double part, double whole) => whole > 0 ? part / whole * 100 : 0;

        private static string Csv(params object[] values) =>
            string.Join(",", values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)));
    }
}
