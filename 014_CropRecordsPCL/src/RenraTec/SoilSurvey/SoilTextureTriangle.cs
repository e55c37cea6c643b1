/*
 * Classifies a soil into a texture class from its sand, clay and silt amounts, and, for the three
 * sandiest classes, into a finer sand-size class. The three-argument GetTexture tests the classes
 * in a fixed order and keeps the first that fits. The eight-argument overload calls it and then
 * fills DetailedTexture from the five sand fractions through the helper matching that class.
 */
namespace RenraTec.SoilSurvey
{
    public class SoilTextureTriangle
    {
        public static SoilTexture GetTexture(double sand, double clay, double silt)
        {
            // Kept when no branch matches; a NaN clay value makes every test false and leaves
            // Unknown.
            var texture = "Unknown";

                // Branches are tried top to bottom and the first true one wins. Sand depends only
                // on silt plus 1.5 times clay being under 15, so all inputs at 0 give Sand, and so
                // does sand 90, silt 5, clay 5 (5 + 7.5 = 12.5). The three values are not checked
                // to add up to 100.
                if (silt + 1.5 * clay < 15)
                {
                    texture = "Sand";
                }
                else if (silt + 1.5 * clay >= 15 && silt + 2 * clay < 30)
                {
                    texture = "Loamy Sand";
                }
                else if ((clay >= 7 && clay < 20 && sand > 52 && silt + 2 * clay >= 30) ||
                         (clay < 7 && silt < 50 && silt + 2 * clay >= 30))
                {
                    // Sand 65, silt 25, clay 10: clay is between 7 and 20, sand is over 52 and 25
                    // + 20 = 45 is at least 30, so the result is Sandy Loam.
                    texture = "Sandy Loam";
                }
                else if (clay >= 7 && clay < 27 && silt >= 28 && silt < 50 && sand <= 52)
                {
                    texture = "Loam";
                }
                else if ((silt >= 50 && clay >= 12 && clay < 27) ||
                         (silt >= 50 && silt < 80 && clay < 12))
                {
                    texture = "Silt Loam";
                }
                else if (silt >= 80 && clay < 12)
                {
                    texture = "Silt";
                }
                else if (clay >= 20 && clay < 35 && silt < 28 && sand > 45)
                {
                    // Sand 55, silt 20, clay 25: clay is from 20 to under 35, silt is under 28 and
                    // sand is over 45.
                    texture = "Sandy Clay Loam";
                }
                else if (clay >= 27 && clay < 40 && sand > 20 && sand <= 45)
                {
                    // Sand 30, silt 40, clay 30 reaches this branch because Sandy Clay Loam needs
                    // sand over 45.
                    texture = "Clay Loam";
                }
                else if (clay >= 27 && clay < 40 && sand <= 20)
                {
                    texture = "Silty Clay Loam";
                }
                else if (clay >= 35 && sand > 45)
                {
                    texture = "Sandy Clay";
                }
                else if (clay >= 40 && silt >= 40)
                {
                    // With clay at 40 or more the split is on silt: silt 45 and clay 45 give Silty
                    // Clay, while sand 20, silt 20, clay 60 give Clay.
                    texture = "Silty Clay";
                }
                else if (clay >= 40 && sand <= 45 && silt < 40)
                {
                    texture = "Clay";
                }


            // DetailedTexture is always empty here; only the eight-argument overload fills it.
            var retVal = new SoilTexture()
            {
	            Texture = texture,
	            DetailedTexture = ""
            };
            return retVal;
        }

        public static SoilTexture GetTexture(double sand, double clay, double silt, double veryCoarseSand, double coarseSand , double mediumSand, double fineSand, double veryFineSand)
        {
	        var texture = GetTexture(sand, clay, silt);

	        // Only Sand, Loamy Sand and Sandy Loam are refined. Every other class keeps an empty
	        // DetailedTexture, and so does a result whose helper matches none of its rules.
	        if (texture.Texture == "Sand")
	        {
		        texture.DetailedTexture = GetSandTexture(veryCoarseSand, coarseSand, mediumSand, fineSand, veryFineSand);
            }
	        else if (texture.Texture == "Loamy Sand")
	        {
		        texture.DetailedTexture = GetLoamSandTexture(veryCoarseSand, coarseSand, mediumSand, fineSand, veryFineSand);
            }
	        else if (texture.Texture == "Sandy Loam")
	        {
		        texture.DetailedTexture = GetSandyLoamTexture(veryCoarseSand, coarseSand, mediumSand, fineSand, veryFineSand);
            }

	        return texture;
        }

        private static string GetSandTexture(double veryCoarseSand, double coarseSand, double mediumSand, double fineSand, double veryFineSand)
        {
	        // Very coarse plus coarse must reach 25 with no finer fraction reaching 50. For
	        // example, 10 + 20 = 30 with medium 30, fine 30 and very fine 10 gives Coarse Sand.
	        if (veryCoarseSand + coarseSand >= 25 && mediumSand < 50 && fineSand < 50 && veryFineSand < 50)
	        {
		        return "Coarse Sand";
	        }
	        else if (veryCoarseSand + coarseSand + mediumSand >= 25 && veryCoarseSand + coarseSand < 25 &&
	                 fineSand < 50 && veryFineSand < 50)
	        {
		        return "Sand";
            }
	        else if (veryCoarseSand + coarseSand >= 25 && mediumSand >= 50)
	        {
		        return "Sand";
            }
	        else if (fineSand >= 50 && fineSand > veryFineSand)
	        {
		        // Fine 50 with very fine 50 skips this branch, which needs fine above very fine,
		        // and ends as Very Fine Sand.
		        return "Fine Sand";
            }
	        else if (veryCoarseSand + coarseSand + mediumSand < 25 && veryFineSand < 50)
	        {
		        return "Fine Sand";
            }
	        else if (veryFineSand >= 50)
	        {
		        return "Very Fine Sand";
            }

            return "";
        }

        private static string GetLoamSandTexture(double veryCoarseSand, double coarseSand, double mediumSand, double fineSand, double veryFineSand)
        {
	        if (veryCoarseSand + coarseSand >= 25 && mediumSand < 50 && fineSand < 50 && veryFineSand < 50)
	        {
		        return "Loamy Coarse Sand";
	        }
	        else if (veryCoarseSand + coarseSand + mediumSand >= 25 && veryCoarseSand + coarseSand < 25 &&
	                 fineSand < 50 && veryFineSand < 50)
	        {
		        return "Loamy Sand";
    }
	        else if (veryCoarseSand + coarseSand >= 25 && mediumSand >= 50)
	        {
		        return "Loamy Sand";
    }
	        else if (fineSand >= 50)
	        {
		        // Unlike the sand helper, this test does not compare fine with very fine, so fine
		        // 50 with very fine 50 gives Loamy Fine Sand.
		        return "Loamy Fine Sand";
    }
	        else if (veryCoarseSand + coarseSand + mediumSand < 25 && veryFineSand < 50)
	        {
		        return "Loamy Fine Sand";
    }
	        else if (veryFineSand >= 50)
	        {
		        return "Loamy Very Fine Sand";
    }

            return "";
        }

        private static string GetSandyLoamTexture(double veryCoarseSand, double coarseSand, double mediumSand, double fineSand, double veryFineSand)
        {
	        // The rules overlap, so their order decides the result. Very coarse 5, coarse 10,
	        // medium 20, fine 20, very fine 35 fails this test because 15 is under 25, then
	        // matches the next one and gives Coarse Sandy Loam.
	        if (veryCoarseSand + coarseSand >= 25 && mediumSand < 50 && fineSand < 50 && veryFineSand < 50)
	        {
		        return "Coarse Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand + mediumSand >= 30 && veryFineSand >= 30 &&
	                 veryFineSand < 50)
	        {
		        return "Coarse Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand + mediumSand >= 30 && veryCoarseSand + coarseSand < 25
	                                                                && fineSand < 30 && veryFineSand < 30)
	        {
		        return "Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand + mediumSand <= 15 && fineSand < 30 && veryFineSand < 30
	                                                                && fineSand + veryFineSand < 40)
	        {
		        return "Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand >= 25 && mediumSand >= 50)
	        {
		        return "Sandy Loam";
    }
	        else if (fineSand >= 30 && veryFineSand < 30 && veryCoarseSand + coarseSand < 25)
	        {
		        return "Fine Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand + mediumSand >= 15 && veryCoarseSand + coarseSand + mediumSand < 30 && veryCoarseSand + coarseSand < 25)
	        {
		        return "Fine Sandy Loam";
    }
	        else if (fineSand + veryFineSand >= 40 && fineSand >= veryFineSand && veryCoarseSand + coarseSand + mediumSand <= 15)
	        {
		        return "Fine Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand >= 25 && fineSand >= 50)
	        {
		        return "Fine Sandy Loam";
    }
	        else if (veryFineSand >= 30 && veryCoarseSand + coarseSand + mediumSand < 15 && veryFineSand > fineSand)
	        {
		        // Very coarse 2, coarse 3, medium 5, fine 20, very fine 40 first matches here:
		        // very fine 40 is at least 30, the coarse-to-medium total of 10 is under 15, and
		        // 40 is above 20.
		        return "Very Fine Sandy Loam";
    }
	        else if (fineSand + veryFineSand >= 40 && veryFineSand > fineSand && veryCoarseSand + coarseSand + mediumSand < 15)
	        {
		        return "Very Fine Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand >= 25 && veryFineSand >= 50)
	        {
		        return "Very Fine Sandy Loam";
    }
	        else if (veryCoarseSand + coarseSand + mediumSand >= 30 && veryFineSand >= 50)
	        {
		        return "Very Fine Sandy Loam";
            }
	        
            return "";
        }
    }

    /// <summary>
    /// Result holder with two public string fields, both starting empty.
    /// </summary>
    public class SoilTexture
    {
	    public string Texture = "";
	    public string DetailedTexture = "";
    }
}
