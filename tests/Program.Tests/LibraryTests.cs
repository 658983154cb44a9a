/*
 * Tests two shared library pieces: the rules database connection cached in
 * RulesDbAccess.ThisConnection, and the ConstructionHelpers geometry factories. The constructor
 * fails every test when TestHost.Root is unset. The connection tests clear the cache first so no
 * connection from another test is reused. The missing-configuration test restores both the cache
 * and the data folder in finally, so later tests see the normal setup.
 */
using System;
using System.IO;
using System.Linq;
using ASBaseLibrary;
using AstSTEELAUTOMATIONLib;
using Xunit;

namespace Program.Tests
{
    public class LibraryTests
    {
        public LibraryTests() { Assert.NotNull(TestHost.Root); }

        [Fact]
        public void RulesConnectionIsOpenSharedAndReachesTheRulesDatabase()
        {
            // Clearing the cache makes the rules command build its connection afresh.
            RulesDbAccess.ThisConnection = null;
            var (code, output) = TestHost.Run("rules");
            Assert.Equal(0, code);
            Assert.Contains("state: Open", output);
            Assert.Contains("rules version: 8.1", output);
            Assert.Contains("second read is the same connection: True", output);
        }

        [Fact]
        public void RulesConnectionRethrowsWhenTheConfigurationIsMissing()
        {
            RulesDbAccess.ThisConnection = null;
            try
            {
                HostExample.Program.SetDataFolder(Path.Combine(TestHost.Root, "no-such-folder"));
                // ThrowsAny also accepts exceptions derived from IOException, such as a missing
                // file or folder.
                Assert.ThrowsAny<IOException>(() => RulesDbAccess.Connection);
            }
            finally
            {
                RulesDbAccess.ThisConnection = null;
                HostExample.Program.SetDataFolder(Path.Combine(TestHost.Root, "data"));
            }
        }

        [Fact]
        public void GeometryHelpersBuildIndependentCopiesAndLines()
        {
            var source = ConstructionHelpers.ConstructPoint3d(1, 2, 3);
            var copy = ConstructionHelpers.ConstructPoint3d(source);
            // Moving the source after copying must leave the copy at 1, 2, 3.
            source.Create(7, 8, 9);
            Assert.Equal(new[] { 1.0, 2, 3 }, new[] { copy.x, copy.y, copy.z });
            var vector = ConstructionHelpers.ConstructVector3d(3, 4, 0);
            var vectorCopy = ConstructionHelpers.ConstructVector3d(vector);
            vector.Multiply(2);
            // The copy of (3, 4, 0) keeps length 5, to 9 decimals, after the original is doubled.
            Assert.Equal(5, vectorCopy.Length, 9);
            var axis = ConstructionHelpers.ZAxis;
            axis.Multiply(5);
            // Scaling a vector read from ZAxis must not change what the next read gives.
            Assert.Equal(1, ConstructionHelpers.ZAxis.z);
            var seg = ConstructionHelpers.ConstructLineSeg3d(ConstructionHelpers.ConstructPoint3d(0, 0, 0), ConstructionHelpers.ConstructPoint3d(0, 300, 400));
            // (0, 300, 400) from the origin is 500 long.
            Assert.Equal(500, seg.Length, 9);
            var line = ConstructionHelpers.ConstructLine3d(ConstructionHelpers.ConstructPoint3d(0, 0, 0), ConstructionHelpers.ConstructPoint3d(0, 300, 400));
            // The direction is unit length: 400 / 500 = 0.8.
            Assert.Equal(0.8, line.Direction.z, 9);
        }
    }
}
