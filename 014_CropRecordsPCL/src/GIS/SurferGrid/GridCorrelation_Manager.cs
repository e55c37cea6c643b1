using Microsoft.Extensions.Logging;
using System;
using System.Linq;
using System.Threading.Tasks;
using CropRecordsSwatMapsVectorized;

namespace CropRecordsPCL.GIS.SurferGrid
{
    [SRDISingleton]
    public class GridCorrelation_Manager
    {
        private ILogger<GridCorrelation_Manager> logger;

        public GridCorrelation_Manager(ILogger<GridCorrelation_Manager> logger)
        {
            this.logger = logger;
        }


        public double PearsonCorrelation(Grid g1, Grid g2)
        {
            var rr = GridToGridRasterConverter.MakeGridRaster(g1);
            var R = FlattenArray(rr);

            var ss = GridToGridRasterConverter.MakeGridRaster(g2);
            var S = FlattenArray(ss);


            if (R.Length != S.Length)
            {
                var msg = "SWAT MAPS ERROR: Correlation: The Input vectors must be of the same size (i.e. both 420x2, or whatever) to perform a correlation calculation. They have different lengths of S="+S.Length.ToString()+" and R="+R.Length.ToString()+"";

#if !DEBUG
logger?.LogError(msg);
#endif

                throw new Exception(msg);
            }

            // weed our the NullValues
            var n = 0;
            for (var i = 0; i < R.Length; i++)
            {
                if (R[i] != g1.NullValueFloat && S[i] != g2.NullValueFloat)
                {
                    n++;
                }
            }
            var P = new double[n];
            var Q = new double[n];
            var j = 0;
            for (var i = 0; i < R.Length; i++)
            {
                var r = R[i];
                var s = S[i];
                if (r != g1.NullValueFloat && s != g2.NullValueFloat)
                {
                    P[j] = r;
                    Q[j] = s;
                    j++;
                }
            }
            if (P.Length != Q.Length)
            {
                var msg = "SWAT MAPS ERROR: Correlation: The Input vectors must be of the same size (i.e. both 420x2, or whatever) to perform a correlation calculation. They have different lengths of P=" + P.Length.ToString() + " and Q=" + Q.Length.ToString() + "";

                #if !DEBUG
                logger?.LogError(msg);
                #endif
                throw new Exception(msg);
            }

            var avg1 = P.Average();
            var avg2 = Q.Average();

            var sum1 = P.Zip(Q, (x1, y1) => (x1 - avg1) * (y1 - avg2)).Sum();

            var sumSpre1 = P.Sum(x => Math.Pow(x - avg1, 2));
            var sumSpre2 = Q.Sum(y => Math.Pow(y - avg2, 2));

            var corr = sum1 / Math.Sqrt(sumSpre1 * sumSpre2);

            return corr;
        }

        //https://blog.scottlogic.com/2015/01/20/map-correlation.html
        public double BinaryCorrelation(Grid g1, Grid g2)
        {
            var rr = GridToGridRasterConverter.MakeGridRaster(g1);
            var R = FlattenArray(rr);

            var ss = GridToGridRasterConverter.MakeGridRaster(g2);
            var S = FlattenArray(ss);

            if (R.Length != S.Length)
            {
                var msg = "SWAT MAPS ERROR: BinaryCorrelation: The Input vectors must be of the same size (i.e. both 420x2, or whatever) to perform a correlation calculation. They have different lengths of R=" + R.Length.ToString() + " and S=" + S.Length.ToString() + "";

                #if !DEBUG
                logger?.LogError(msg);
                #endif

                throw new Exception(msg);
            }

            var npixels = 0.0;
            var matching = 0.0;
            var nmatching = 0.0;
            for (var i = 0; i < R.Length; i++)
            {


                if (R[i] == S[i]) matching++; else nmatching++;
                npixels++;
            }
            var corr = matching / npixels;

            return corr;
        }

        private double[] FlattenArray(GridRaster x)
        {
            var height = x.YRows;
            var width = x.XCols;
            var oneDimensional = new double[width * height];

            Parallel.For(0, height, i =>
            {
                for (int j = 0; j < width; j++)
                {
                    oneDimensional[i * width + j] = x[j,i];
                }
            });
            return oneDimensional;
        }
    }

}
