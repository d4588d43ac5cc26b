/*
 * Checks MyNavigation as a back-and-forward history. Nodes are added in order, and Previous and
 * Next move the current position over them. The history and future lists leave out the current
 * node.
 */
using Xunit;

namespace PhotoDemo.Tests
{
    public class NavigationTests
    {
        /// <summary>
        /// Every node gets the same display mode; only the paths matter to these tests.
        /// </summary>
        private static MyNavigation Visit(params string[] paths)
        {
            MyNavigation navigation = new MyNavigation();
            foreach (string path in paths)
                navigation.Add(new MyNavigationNode(path, MyNavigationNode.DisplayState.FolderPreview));
            return navigation;
        }

        [Fact]
        public void HistoryAndFutureListEveryOtherStep()
        {
            MyNavigation navigation = Visit("A", "B", "C");
            // C is current, so the history holds only the steps before it.
            Assert.Equal(new[] { "A", "B" }, navigation.ToHistoryString());
            Assert.Empty(navigation.ToFutureString());

            Assert.Equal("B", navigation.Previous().Path);
            Assert.Equal(new[] { "A" }, navigation.ToHistoryString());
            Assert.Equal(new[] { "C" }, navigation.ToFutureString());
        }

        [Fact]
        public void AddingAfterSteppingBackDropsTheForwardSteps()
        {
            MyNavigation navigation = Visit("A", "B", "C");
            navigation.Previous();
            navigation.Previous();
            // Adding while A is current is expected to drop B and C, leaving A then D.
            navigation.Add(new MyNavigationNode("D", MyNavigationNode.DisplayState.OneFolder));

            Assert.Equal(new[] { "A", "D" }, navigation.ToString());
            Assert.Equal("D", navigation.Get().Path);
            Assert.Equal(MyNavigationNode.DisplayState.OneFolder, navigation.Get().DisplayMode);
            // D is now the last node, so there is nothing to go forward to.
            Assert.Null(navigation.Next());
        }

        [Fact]
        public void PreviousAtTheStartAndNextAtTheEndGiveNullAndStay()
        {
            MyNavigation navigation = Visit("A", "B");
            Assert.Null(navigation.Next());
            Assert.Equal("B", navigation.Get().Path);

            Assert.Equal("A", navigation.Previous().Path);
            // At the first node Previous gives null and does not move; the following Get and Next
            // show the position is still A.
            Assert.Null(navigation.Previous());
            Assert.Equal("A", navigation.Get().Path);
            Assert.Equal("B", navigation.Next().Path);
        }
    }
}
