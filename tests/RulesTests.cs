/*
 * Calls Module1's rules directly: progress scaling across steps and restarts, which media type
 * numbers suit a BD or DVD target, how createMenuData pairs chapter buttons with linked movie
 * indexes, and how SetOperandLabel copies a label into an operand. stackalloc buffers provide the
 * memory for the native structs these calls take.
 */
using System.Drawing;
using System.Linq;
using Authoring.DiscCreator;
using Xunit;

namespace Authoring.BDWriter.Tests
{
    public unsafe class RulesTests
    {
        [Fact]
        public void CalculateProgressKeepsEachStepInItsSlice()
        {
            // InitProgressCalculator sets up the 16-byte buffer and returns the pointer that every
            // later CalculateProgress call uses, so state carries over between calls.
            var calculator = stackalloc byte[16];
            var self = Module1.InitProgressCalculator((d.ProgressCalculator*)calculator);
            // Step 2 of 4 owns the slice from 0.25 to 0.5, that is (step-1)/steps onward. A
            // fraction of 0.5 gives 0.25 + 0.5/3/4, about 0.2917.
            Assert.Equal(0.25 + 0.5 / 3 / 4, Module1.CalculateProgress(self, 0.5, 2, 4), 9);
            // A drop within the step is a restart: a third of the rest is kept, the live part shrinks.
            Assert.Equal(0.25 + (1.0 / 3) / 4 + 0.2 * (2.0 / 3) / 3 / 4, Module1.CalculateProgress(self, 0.2, 2, 4), 9);
            // Twenty cycles of 1.0 followed by a drop to 0.9 count as repeated restarts, and the
            // result still never leaves step 2's slice.
            for (int restart = 0; restart < 20; restart++)
            {
                Module1.CalculateProgress(self, 1.0, 2, 4);
                Assert.InRange(Module1.CalculateProgress(self, 0.9, 2, 4), 0.25, 0.5);
            }
            // A new step starts with no restarts.
            Assert.Equal(0.5, Module1.CalculateProgress(self, 0.0, 3, 4), 9);
        }

        [Fact]
        public void IsBdTargetCompatibleByTarget()
        {
            // Type numbers 0 to 17 are each checked against both lists, and type 0 passes for both
            // targets.
            int[] bd = { 0, 1, 2 }, dvd = { 0, 9, 10, 11, 12, 16 };
            for (int type = 0; type <= 17; type++)
            {
                Assert.Equal(bd.Contains(type), Module1.IsBdTargetCompatible((AS_Device.Media.Type)type, Target.ENT_TARGET_BD));
                Assert.Equal(dvd.Contains(type), Module1.IsBdTargetCompatible((AS_Device.Media.Type)type, Target.ENT_TARGET_DVD));
            }
        }

        [Fact]
        public void CreateMenuDataPairsButtonsWithLinkedMovies()
        {
            var button = new MenuTemplate.Button { Position = new Point(1, 2), OverlayImage = "b.png" };
            var template = new MenuTemplate
            {
                Top = new MenuTemplate.TopMenu { Play = button, Chapter = button },
                Chapter = new MenuTemplate.ChapterMenu { Chapters = new[] { button, button, button }, Top = button, Prev = button, Next = button },
            };
            // There is one background with indexes 4 and 5, so there is one chapter page with two
            // buttons, even though the template has three chapter buttons. Each button takes its
            // movie index from linkedMovieIndex and its position from the template, and First is
            // left unset, so FirstButton is null.
            var data = (MenuDataProxy)new BDMVLibraryProxy().createCreator().createMenuData(template, "top.m2ts",
                new[] { new ChapterBgInfo { file = "c.m2ts", linkedMovieIndex = new[] { 4, 5 } } });
            var chapter = Assert.Single(data.Chapters);
            Assert.Equal(new[] { 4, 5 }, chapter.ChapterButtons.Select(b => b.movieIndex));
            Assert.Equal(new Point(1, 2), chapter.ChapterButtons[0].button.Position);
            Assert.Null(chapter.FirstButton);
            Assert.Equal("top.m2ts", data.Top.BackgroundMovie);
        }

        [Fact]
        public void SetOperandLabelCutsALongLabel()
        {
            // The operand is 72 bytes: an int at offset 0, an int at offset 4, and label bytes
            // from offset 8. The 70-character label is cut to 63 characters plus a terminating
            // zero at offset 71, the second int becomes 4, and the first stays 0.
            var operand = stackalloc byte[72];
            var label = stackalloc sbyte[71];
            for (int i = 0; i < 70; i++) label[i] = (sbyte)'a';
            label[70] = 0;
            Module1.SetOperandLabel((AS_HDMV_Command.Operand*)operand, label);
            Assert.Equal(4, *(int*)(operand + 4));
            Assert.Equal(0, *(int*)operand);
            for (int i = 0; i < 63; i++) Assert.Equal((byte)'a', operand[8 + i]);
            Assert.Equal(0, operand[8 + 63]);
        }
    }
}
