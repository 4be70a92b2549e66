/*
 * Unit tests that drive the Generator and a few effect components directly, without screen
 * commands. The tests check line detection and scoring, the game-over checks with and without
 * turning, map colour bands, the candidate pool, rotation chains and save round-trips. Each test
 * starts from Fresh.Playing() and lays out state with Board.Set and Board.Tray. Score lives in the
 * static StaticUserData.score, so a test sets it before any call that reads it.
 */
using System.Collections.Generic;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using F = Enums.FigureForm;

namespace Tests
{
    public class GameRulesTests
    {
        /// <summary>
        /// One empty board row. Board.Set takes ten such strings: the first is y=9, the last is
        /// y=0, and character index is x. Letters mark filled cells.
        /// </summary>
        private const string Empty = "..........";

        [Fact]
        public void LineOrRowCompleteTellsRowColumnOrBoth()
        {
            Host host = Fresh.Playing();
            Board.Set(host, ".....G....", ".....G....", ".....G....", ".....G....", ".....G....", ".....G....", "GGGGGGGGGG", ".....G....", ".....G....", ".....G...G");
            Generator gen = host.generator;
            // Return codes are traced on this board, where column x=5 and row y=3 are full. (9,0)
            // hits neither and gives 0. (0,3) hits only the full row and gives 1. (5,0) hits only
            // the full column and gives 2. (5,3) sits on both and gives 3.
            Assert.Equal(0, gen.ChackLineOrRowComplete(9, 0));
            Assert.Equal(1, gen.ChackLineOrRowComplete(0, 3));
            Assert.Equal(2, gen.ChackLineOrRowComplete(5, 0));
            Assert.Equal(3, gen.ChackLineOrRowComplete(5, 3));
        }

        [Fact]
        public void EachFurtherLineScoresMoreAndACrossingCellCountsOnce()
        {
            Host host = Fresh.Playing();
            Board.Set(host, "G.........", "G.........", "G.........", "G.........", "G.........", "G.........", "G.........", "G.........", "GGGGGGGGGG", "GGGGGGGGGG");
            // The score is reset so the assertion below sees only this clear.
            StaticUserData.score = 0;
            List<FigurePos> rows = new List<FigurePos> { new FigurePos(0, 0), new FigurePos(0, 1) };
            host.generator.RowOrLineComplete(rows, new List<FigurePos> { new FigurePos(0, 0) });
            // The 71 splits as 9 for the first row and 27 for the second. The column adds 7 × 5,
            // since its two cells shared with the cleared rows are not counted again.
            Assert.Equal(9 + 27 + 7 * 5, StaticUserData.score);
            Assert.DoesNotContain("G", Board.Rows(host));
        }

        [Fact]
        public void VerifyTriesEveryFreeAnchorAndEveryTurn()
        {
            Host host = Fresh.Playing();
            Generator gen = host.generator;
            Board.Tray(host, F.NONE, F.NONE, F.NONE);
            // A true result means no placement was found. An empty tray already counts as game
            // over for both checks.
            Assert.True(gen.VerifyIdentityToGameOver());
            Assert.True(gen.VerifyRotateToGameOver());

            // Only four cells are free: x=9 at y=1 and x=7..9 at y=0.
            Board.Set(host, "GGGGGGGGGG", "GGGGGGGGGG", "GGGGGGGGGG", "GGGGGGGGGG", "GGGGGGGGGG", "GGGGGGGGGG", "GGGGGGGGGG", "GGGGGGGGGG", "GGGGGGGGG.", "GGGGGGG...");
            Board.Tray(host, F.ANGLE_3_BOTTOM, F.NONE, F.NONE);
            Assert.True(gen.VerifyIdentityToGameOver());
            // ANGLE_3_BOTTOM does not fit as it stands, but the rotate check finds a turn of it
            // that does.
            Assert.False(gen.VerifyRotateToGameOver());

            Board.Tray(host, F.ANGLE_3_LEFT, F.NONE, F.NONE);
            // ANGLE_3_LEFT fits unturned, so the identity check no longer reports game over.
            Assert.False(gen.VerifyIdentityToGameOver());
        }

        [Fact]
        public void MapColourChangesByScoreBandOnlyBetweenSets()
        {
            Host host = Fresh.Playing();
            Generator gen = host.generator;
            Board.Tray(host, F.NONE, F.NONE, F.NONE);
            // Scores 250 and 400 both give YELLOW while the tray is empty.
            StaticUserData.score = 250;
            gen.ChackChangeColorMap();
            Assert.Equal(Enums.ColorNode.YELLOW, gen.currentColorMap);
            StaticUserData.score = 400;
            gen.ChackChangeColorMap();
            Assert.Equal(Enums.ColorNode.YELLOW, gen.currentColorMap);
            StaticUserData.score = 1100;
            // With a DOT still in the tray, the colour stays as it was even at 1100.
            Board.Tray(host, F.DOT, F.NONE, F.NONE);
            gen.ChackChangeColorMap();
            Assert.Equal(Enums.ColorNode.YELLOW, gen.currentColorMap);
        }

        [Fact]
        public void PoolGrowsWithScore()
        {
            Host host = Fresh.Playing();
            // The pool method is private and takes no arguments, so it is reached by reflection
            // and invoked with null.
            MethodInfo pool = typeof(Generator).GetMethod("GetRandomCandidateFigure", BindingFlags.NonPublic | BindingFlags.Instance);
            StaticUserData.score = 200;
            List<F> low = (List<F>)pool.Invoke(host.generator, null);
            StaticUserData.score = 2001;
            List<F> high = (List<F>)pool.Invoke(host.generator, null);
            Assert.DoesNotContain(F.T_TOP, low);
            Assert.Contains(F.T_TOP, high);
            Assert.Contains(F.CUBE_7x7_LEFT, high);
        }

        /// <summary>
        /// Shifts cells so the smallest x and y become 0, which lets shapes be compared wherever
        /// they sit. For example, {(2,3),(3,3)} becomes {(0,0),(1,0)}. Empty input gives an empty
        /// set.
        /// </summary>
        private static HashSet<(int, int)> Shape(IEnumerable<FigurePos> _cells)
        {
            List<FigurePos> list = new List<FigurePos>(_cells);
            int minX = int.MaxValue, minY = int.MaxValue;
            foreach (FigurePos p in list) { minX = System.Math.Min(minX, p.x); minY = System.Math.Min(minY, p.y); }
            HashSet<(int, int)> set = new HashSet<(int, int)>();
            foreach (FigurePos p in list) set.Add((p.x - minX, p.y - minY));
            return set;
        }

        [Fact]
        public void EveryFormLoadsAndEachTurnChainCloses()
        {
            Host host = Fresh.Playing();
            Dictionary<F, FigureVariantStruct> forms = host.generator.mapFigures;
            // Every enum value but one must have an entry in mapFigures.
            Assert.Equal(System.Enum.GetValues(typeof(F)).Length - 1, forms.Count);
            int largest = 0;
            foreach (KeyValuePair<F, FigureVariantStruct> kv in forms)
            {
                FigureVariantStruct fvs = kv.Value;
                largest = System.Math.Max(largest, fvs.listFP.Count);
                // Every form includes its anchor cell (0,0).
                Assert.Contains(fvs.listFP, p => p.x == 0 && p.y == 0);
                if (fvs.nextRotateForm == F.NONE)
                {
                    Assert.Equal(0, fvs.count_rotate_variants);
                    continue;
                }
                F at = kv.Key;
                // The loop takes count_rotate_variants + 1 steps along nextRotateForm and must
                // land back on the starting form. For example, a form with 1 in that field steps
                // to its partner and back.
                for (int i = 0; i <= fvs.count_rotate_variants; i++)
                {
                    FigureVariantStruct cur = forms[at];
                    FigureVariantStruct next = forms[cur.nextRotateForm];
                    Assert.Equal(fvs.count_rotate_variants, cur.count_rotate_variants);
                    // Each next form must be the current cells turned a quarter by (x,y) → (y,-x),
                    // compared after Shape removes the offset.
                    Assert.Equal(Shape(cur.listFP.ConvertAll(p => new FigurePos(p.y, -p.x))), Shape(next.listFP));
                    at = cur.nextRotateForm;
                }
                Assert.Equal(kv.Key, at);
            }
            FigureGroup slot = host.generator.figure_group_left;
            // The left slot's buffered plus in-use elements must match the cell count of the
            // largest form.
            Assert.Equal(slot.listBufferElements.Count + slot.listInWorks.Count, largest);
        }

        [Fact]
        public void SavedMapAndFiguresReadBack()
        {
            Host host = Fresh.Playing();
            SaveManager save = SaveManager.GetInstance();
            Board.Set(host, Empty, Empty, Empty, Empty, Empty, Empty, Empty, Empty, "G.........", "GGG......G");
            // Recolouring cell (9,0) checks that colour, not just fill, is saved; it reads back as
            // O.
            host.generator.mapNodes[9, 0].ChangeColor(Enums.ColorNode.ORANGE);
            Board.Tray(host, F.DOT, F.NONE, F.Z_TOP);
            StaticUserData.score = 77;
            // Passing false stores the current map and tray into the reserve that the getters
            // read.
            save.SM_setMapReserv(false);
            save.SM_setFigureReserv(false);
            string rows = Board.Rows(host);
            host.generator.ClearMap();
            host.generator.ClearAllFigure();
            host.generator.GenerateReservMap(save.SM_getMapReserv());
            host.generator.GenerateReservFigure(save.SM_getFigureReserv());
            // A second of engine time passes before the rebuilt board is compared.
            Engine.Run(1f);
            Assert.Equal(rows, Board.Rows(host));
            Assert.EndsWith("GGG......O", rows);
            Assert.Equal(77, save.SM_getReservScore());
            Assert.Contains("tray: left=DOT bottom=NONE right=Z_TOP", host.Screen());

            // Passing true leaves the map reserve reading "0".
            save.SM_setMapReserv(true);
            save.SM_setFigureReserv(true);
            Assert.Equal("0", save.SM_getMapReserv());
            host.generator.ClearAllFigure();
            host.generator.GenerateReservFigure(save.SM_getFigureReserv());
            // Rebuilding from the figure reserve now deals a full set, so the fourth screen line,
            // the tray, holds no NONE.
            Assert.DoesNotContain("NONE", host.Screen().Split('\n')[3]);
        }

        [Fact]
        public void EffectComponentsAnimate()
        {
            Fresh.Game();
            GameObject button = new GameObject("button", typeof(RectTransform), typeof(ButtonPressAnim));
            GameObject title = new GameObject("title", typeof(Text), typeof(ColorSmooth));
            ColorSmooth smooth = title.GetComponent<ColorSmooth>();
            smooth.txt = title.GetComponent<Text>();
            smooth.speed = 0.6f;
            GameObject arrow = new GameObject("arrow", typeof(TextMesh), typeof(ArrowAlphaEffect));
            // The arrow fades along a curve running from 1 at time 0 to 0 at time 1.
            arrow.GetComponent<ArrowAlphaEffect>().moveCurveA = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
            GameObject fx = new GameObject("fx", typeof(ParticleSystem), typeof(FXAutoDestroy));
            Engine.Load(button, title, arrow, fx);

            button.GetComponent<ButtonPressAnim>().OnPointerDown(null);
            // Pressing shrinks the button to 0.9, and releasing restores it to 1 and plays the
            // click sound.
            Assert.Equal(0.9f, button.transform.localScale.x);
            button.GetComponent<ButtonPressAnim>().OnPointerUp(null);
            Assert.Equal(1f, button.transform.localScale.x);
            Assert.Contains("sound: menu_click", Fresh.Take());

            float min = 1f, max = 0f;
            for (int i = 0; i < 90; i++)
            {
                Engine.Frame();
                // At the 30th frame the arrow alpha is expected near 0.5, checked to one decimal
                // place.
                if (i == 29) Assert.Equal(0.5f, arrow.GetComponent<TextMesh>().color.a, 1);
                // The maximum ignores the first frame. The minimum uses every frame.
                if (i > 0) max = System.Math.Max(max, smooth.txt.color.a);
                min = System.Math.Min(min, smooth.txt.color.a);
            }
            // With speed 0.6 the title alpha is expected to swing between about 0.7 and just over
            // 1.
            Assert.InRange(min, 0.68f, 0.72f);
            Assert.InRange(max, 1f, 1.02f);
            Engine.Run(1f);
            // Unity's overloaded == makes a destroyed object equal null, so this shows
            // FXAutoDestroy removed its object within the second.
            Assert.True(fx == null);
        }
    }
}
