using System;
using System.Collections.Generic;
using System.Linq;


namespace JalmeDor.Core.GIS.KML
{
    /// <summary>
    /// Provides functionality to create a set of Swat zone groups based on the specified zone type.
    /// </summary>
    /// <remarks>The <see cref="SwatZoneGroupSetFactory"/> class offers methods to generate predefined sets of
    /// Swat zone groups, such as standard zones, combined zone pairs, or a composite arrangement. Use the <see
    /// cref="CreateSwatZoneGroupSet"/> method to retrieve a list of zone groups based on the desired <see
    /// cref="SwatZoneGroups"/> enumeration value.</remarks>
    public static class SwatZoneGroupSetFactory
    {
        /// <summary>
        /// These display names sit beside the enum values of the same name; each string matches its
        /// member name only by convention, so renaming one does not rename the other.
        /// </summary>
        public const string StandardZones = "10 Zones";
        public const string CombineZonePairs = "Combine Zones 1/2 3/4 5/6 7/8 9/10";
        public const string CombineZones12and910 = "Combine Zones 1/2 and 9/10";
        public const string CombineZones12 = "Combine Zones 1/2";
        public const string CombineZones910 = "Combine Zones 9/10";
        public const string OneZone = "One Zone";
        public const string Composite = "Composite";



        /// <summary>
        /// Defines the available Swat zone group configurations.
        /// </summary>
        public enum SwatZoneGroups
        {
            /// <summary>
            /// Each comment shows the groups the factory builds for that value. Every grouping
            /// covers zones 1 to 10 exactly once, in ascending order.
            /// </summary>
            StandardZones,           // [[1],[2],[3],[4],[5],[6],[7],[8],[9],[10]]
            CombineZonePairs,        // [[1,2],[3,4],[5,6],[7,8],[9,10]]]
            CombineZones12and910,    // [[1,2],[3],[4],[5],[6],[7],[8],[9,10]]]
            CombineZones12,          // [[1,2],[3],[4],[5],[6],[7],[8],[9],[10]]]]
            CombineZones910,         // [[1],[2],[3],[4],[5],[6],[7],[8],[9,10]]]]
            /// <summary>
            /// OneZone and Composite produce identical groupings. Anything that treats them
            /// differently must do so outside this factory.
            /// </summary>
            OneZone,                 // [[1,2,3,4,5,6,7,8,9,10]]]
            Composite                // [[1,2,3,4,5,6,7,8,9,10]]]
        }

        /// <summary>
        /// Creates a list of Swat zone groups based on the specified zone group configuration.
        /// </summary>
        /// <param name="zoneGroup">The configuration of Swat zone groups to create. Must be one of the values defined in the <see
        /// cref="SwatZoneGroups"/> enumeration.</param>
        /// <returns>A list of <see cref="SwatZoneGroup"/> objects representing the zone groups defined by the specified
        /// configuration.</returns>
        /// <exception cref="NotImplementedException">Thrown if the specified <paramref name="zoneGroup"/> is not implemented.</exception>

        public static List<SwatZoneGroup> CreateSwatZoneGroupSet(SwatZoneGroups zoneGroup)
        {
            // Assigned in every branch of the switch below or the method throws, so it is never
            // read unassigned.
            List<List<int>> zoneGroups;
            // Each enum value maps to its own builder method. A new enum member needs a case here
            // or it falls through to the default and throws.
            switch (zoneGroup)
            {
                case SwatZoneGroups.StandardZones:
                    zoneGroups = GetStandardZones();
                    break;
                case SwatZoneGroups.CombineZones12and910:
                    zoneGroups = GetCombineZones12And910();
                    break;
                case SwatZoneGroups.CombineZones12:
                    zoneGroups = GetCombineZones12();
                    break;
                case SwatZoneGroups.CombineZones910:
                    zoneGroups = GetCombineZones910();
                    break;
                case SwatZoneGroups.CombineZonePairs:
                    zoneGroups = GetCombineZonePairs();
                    break;
                case SwatZoneGroups.OneZone:
                    zoneGroups = GetSingleZone();
                    break;
                case SwatZoneGroups.Composite:
                    zoneGroups = GetComposite();
                    break;
                default:
                    // This also catches integers cast to the enum that match no declared member.
                    throw new NotImplementedException($"Zone group {zoneGroup} is not implemented");
            }
            // Each inner list becomes one group, and the groups keep the builder's order. For
            // example, CombineZonePairs gives five groups, the first holding zones 1 and 2.
            return zoneGroups.Select(group => new SwatZoneGroup(group)).ToList();
        }

        /// <summary>
        /// Generates a list containing a single group of IDs from 1 to 10.
        /// </summary>
        /// <returns>A list of lists, where the list contains a single group with IDs from 1 to 10 in ascending order.</returns>
        public static List<List<int>> GetSingleZone()
        {
            // A fresh list is returned on each call, so callers may change the result without
            // affecting later calls.
            return [
            [ 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 ]
            ];
        }

        /// <summary>
        /// Generates a list of lists representing a composite structure with a single group of integers from 1 to 10.
        /// </summary>
        /// <returns>A list containing one list, which in turn contains the integers from 1 to 10. This method serves as a helper for creating composite structures in the <see cref="SwatZoneGroupSetFactory"/> class.</returns>

        public static List<List<int>> GetComposite()
        {
            // Same content as GetSingleZone. It is kept as a separate method so the Composite case
            // can change on its own.
            return [
                [1, 2, 3, 4, 5, 6, 7, 8, 9, 10],
            ];
        }
        /// <summary>
        /// Creates a collection of integer lists, where each list contains pairs of sequential integers from 1 to 10.
        /// </summary>
        /// <remarks>The method is typically used in the context of Swat zone grouping logic in the <see
        /// cref="SwatZoneGroupSetFactory"/> class. The returned list can be utilized for various computational or
        /// visualization purposes that require a pairwise grouping of numbers from 1 to 10.</remarks>
        /// <returns>A list of integer lists. Each inner list contains two integers, representing adjacent pairs from 1 to 10. 
        /// The result contains five inner lists: [1, 2], [3, 4], [5, 6], [7, 8], and [9, 10].</returns>
        public static List<List<int>> GetCombineZonePairs()
        {
            // Five groups of adjacent zones; no zone appears in more than one group.
            return [
                [1, 2],
                [3, 4],
                [5, 6],
                [7, 8],
                [9, 10]
            ];
        }
        /// <summary>
        /// Retrieves a combination of numeric groups for Swat zone processing.
        /// </summary>
        /// <remarks>The method organizes the integers from 1 to 10 (inclusive) into specific group
        /// clusters as outlined for Swat zone mappings. Such groupings are typically utilized in predefined zone
        /// operations.</remarks>
        /// <returns>A list of integer lists, where each list represents a subset of numbers from 1 to 10. The expected format is
        /// [[1], [2], [3], [4], [5], [6], [7], [8], [9, 10]].</returns>
        public static List<List<int>> GetCombineZones910()
        {
            // Nine groups: zones 1 to 8 alone, then 9 and 10 together. The trailing comma in the
            // second group does not add an element.
            return [
                [1],
                [2,],
                [3],
                [4],
                [5],
                [6],
                [7],
                [8],
                [9, 10]
            ];
        }
        /// <summary>
        /// Retrieves a combination of predefined zone ranges.
        /// </summary>
        /// <remarks>The number ranges (i.e., 1 through 10) provided by this method are typically used for
        /// segmenting or categorizing zones within a larger application or system.</remarks>
        /// <returns>A list of integer ranges. Each integer range typically consists of individual integers, some of which
        /// might be grouped together.</returns>
        public static List<List<int>> GetCombineZones12()
        {
            // Nine groups: 1 and 2 together, then 3 to 10 alone.
            return [
                [1, 2],
                [3],
                [4],
                [5],
                [6],
                [7],
                [8],
                [9],
                [10]
            ];
        }
        /// <summary>
        /// Retrieves a combination of zone groups that aggregate zones 1 and 2, as well as zones 9 and 10. All other
        /// zones are individually listed.
        /// </summary>
        /// <remarks>This method is typically used to define specific groupings within the Swat zone group
        /// set, facilitating custom categorization in downstream processes.</remarks>
        /// <returns>A list of lists, where each list contains integers representing grouped zones. The returned structure 
        /// specifically merges zones 1 and 2, as well as zones 9 and 10, while including zones 3 through 8 as separate
        /// entries.</returns>
        public static List<List<int>> GetCombineZones12And910()
        {
            // Eight groups: 1 and 2 together, 3 to 8 alone, and 9 and 10 together.
            return [
                [
                    1,2
                ],
                [
                    3
                ],
                [
                    4
                ],
                [
                    5
                ],
                [
                    6
                ],
                [
                    7
                ],
                [
                    8
                ],
                [
                    9,10
                ]
            ];
        }



        /// <summary>
        /// Generates a list of standard zones for grouping purposes.
        /// </summary>
        /// <remarks>The method is typically used as part of an initial grouping setup where each zone
        /// needs to be distinctly identifiable. Its output is intended to serve as a foundation for further categorization or
        /// analysis involving support zones.</remarks>
        /// <returns>A list of integer lists, each containing a single integer from 1 through 10. The returned list represents
        /// a sequence of these standard zones.</returns>
        public static List<List<int>> GetStandardZones()
        {
            // Ten single-zone groups, one for each zone from 1 to 10.
            return [
                [
                1
                ],
                [
                    2
                ],
                [
                    3
                ],
                [
                    4
                ],
                [
                    5
                ],
                [
                    6
                ],
                [
                    7
                ],
                [
                    8
                ],
                [
                    9
                ],
                [
                10
                ]
            ];
        }
    }
}
