/*
 * Checks that a GroupFileCategorizer built from the factory's OtherFileJoinRuleBook and
 * LawlessBook joins consecutively numbered recorder files and leaves a numbering gap or a name
 * outside the series as groups of their own.
 */
using System.Linq;
using VenusCore.Gears.Project;
using VenusCore.Gears.Project.GroupFileCategorize;
using VenusCore.Gears.Project.GroupFileCategorize.RuleBooks;
using Xunit;

namespace Venus.Tests
{
    public class GroupFileCategorizerTests
    {
        [Fact]
        public void RecorderSeriesAreGroupedAndOtherFilesStandAlone()
        {
            var factory = new RuleBookFactory();
            var categorizer = new GroupFileCategorizer<string, IGroupFileInfo>(factory.OtherFileJoinRuleBook(), factory.LawlessBook());

            var groups = categorizer.Categorize(new[] { "REC_ST0001.wav", "REC_ST0002.wav", "REC_ST0004.wav", "memo.wav" }).ToArray();

            // ST0001 and ST0002 run on; the gap before ST0004 starts a new group.
            Assert.Equal(new[] { 2, 1, 1 }, groups.Select(g => g.GrpFiles.Count()));
            Assert.Equal(new[] { "REC_ST0001.wav", "REC_ST0002.wav" }, groups[0].GrpFiles);
            // memo.wav fits no series, so it stands alone and, in input order, is the third group.
            Assert.Equal("memo.wav", groups[2].GrpFiles.Single());
        }
    }
}
