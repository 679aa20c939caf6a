/*
 * Checks the two tray-cover actions in the 3D view. Tests select objects through the host and
 * trigger the open and close actions by display name. They then read the "with cover" parameter
 * from each object's style. A second test checks that both actions are enabled only while
 * something is selected.
 */
using System.Linq;
using Xunit;

namespace gardano
{
    public class CoverTests
    {
        /// <summary>
        /// Reads the cover flag from the style the extension resolves for the object, matching the
        /// parameter by its displayed text.
        /// </summary>
        private static object WithCover(int objectId)
        {
            return Harness.Style(objectId).Parameters.Find(p => p.Definition.Text == "С крышкой").Value;
        }

        private static void Select(params int[] ids)
        {
            ((Renga.Selection)new Renga.Application().Selection).Select(ids);
        }

        [Fact]
        public void OpenAndCloseSwitchTheSelectedTraysOnly()
        {
            Harness.CreateDatabase();
            Harness.Start();
            Select(10, 14);

            Harness.Run("Открыть крышки лотков");
            Assert.Equal(false, WithCover(10));
            Assert.Equal(true, WithCover(14));

            Harness.Run("Закрыть крышки лотков");
            Assert.Equal(true, WithCover(10));
        }

        [Fact]
        public void CoverActionsAreEnabledWhileObjectsAreSelected()
        {
            Harness.CreateDatabase();
            Harness.Start();
            // The same action objects are checked after each selection change, so Enabled must
            // follow the current selection rather than a value fixed at creation.
            var coverActions = Harness.Actions().Where(a => a.Value.DisplayName.Contains("крышки")).Select(a => a.Value).ToArray();

            Select(12);
            Assert.All(coverActions, a => Assert.True(a.Enabled));
            // Calling Select with no ids leaves nothing selected, which must disable both cover
            // actions.
            Select();
            Assert.All(coverActions, a => Assert.False(a.Enabled));
        }
    }
}
