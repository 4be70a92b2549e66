/*
 * End-to-end tests that play the game through Host.Execute commands such as "press X", "drag slot
 * x y" and "key escape". They read results from the Host.Screen() text and from Fresh.Take(),
 * which returns the logged sounds, plugin calls and opened URLs. Fresh.Playing(n) enters play, and
 * n sets the rotation count, with -1 meaning unlimited. Board.Set and Board.Tray fix the board and
 * the three tray pieces before each drag. Score checks include a trailing space so that "score: 4
 * " cannot match 40.
 */
using Example;
using UnityEngine;
using Xunit;
using F = Enums.FigureForm;

namespace Tests
{
    public class GameTests
    {
        /// <summary>
        /// Ten dots are one empty row. Board rows are listed from y=9 down to y=0.
        /// </summary>
        private const string Empty = "..........";

        [Fact]
        public void StartShowsSavedBestOnTheMenuAndInitialisesTheSdk()
        {
            Fresh.Start();
            // The best score is saved before Fresh.Game(true) starts, so the menu reads it at
            // startup.
            PlayerPrefs.SetInt("BestScore", 42);
            PlayerPrefs.Save();
            Host host = Fresh.Game(true);
            Assert.StartsWith("screen: Menu", host.Screen());
            Assert.Contains("menu best: 42", host.Screen());
            Assert.Contains("plugin: Start", Fresh.Take());
        }

        [Fact]
        public void PlayDealsAFreshSetAndShowsTheBanner()
        {
            Host host = Fresh.Game();
            host.Execute("press Play");
            Assert.StartsWith("screen: Play", host.Screen());
            Assert.NotEqual(F.NONE, host.generator.figure_group_left.current);
            Assert.NotEqual(F.NONE, host.generator.figure_group_bottom.current);
            Assert.NotEqual(F.NONE, host.generator.figure_group_right.current);
            Assert.Contains("plugin: ShowBanner", Fresh.Take());
            // The fader has fully cleared, checked to one decimal place.
            Assert.Equal(0f, host.core.sp_fader.color.a, 1);
        }

        [Fact]
        public void DragSnapsOnFreeCellsAndGoesBackOnBusyOrOffBoard()
        {
            Host host = Fresh.Playing();
            Board.Tray(host, F.CUBE_2x2, F.DOT, F.LINE_3_HORISONTAL);
            // The 2x2 cube anchored at (4,4) covers x 4–5 and y 4–5 and scores one point per cell.
            host.Execute("drag left 4 4");
            Assert.Contains("score: 4 ", host.Screen());
            // The range 4..6 picks strings 4 and 5, which are y=5 and y=4.
            Assert.Equal(new[] { "....GG....", "....GG...." }, Board.Rows(host).Split('\n')[4..6]);
            Assert.Contains("sound: figure_put", Fresh.Take());
            // (5,5) is already filled, and a three-cell line at x=8 runs past the edge. Both
            // pieces return to the tray and the score stays 4.
            host.Execute("drag bottom 5 5");
            host.Execute("drag right 8 0");
            Assert.Contains("score: 4 ", host.Screen());
            Assert.Contains("tray: left=NONE bottom=DOT right=LINE_3_HORISONTAL", host.Screen());
        }

        [Fact]
        public void AFullRowClearsAndScoresNine()
        {
            Host host = Fresh.Playing();
            Board.Set(host, Empty, Empty, Empty, Empty, Empty, Empty, Empty, Empty, Empty, ".GGGGGGGGG");
            Board.Tray(host, F.DOT, F.DOT, F.DOT);
            host.Execute("drag left 0 0");
            // The score is 1 for the placed cell plus 9 for the completed row.
            Assert.Contains("score: 10 ", host.Screen());
            Assert.Equal(Empty, Board.Rows(host).Split('\n')[9]);
            Assert.Contains("sound: explosion", Fresh.Take());
        }

        [Fact]
        public void TwoRowsAtOnceScoreThirtySix()
        {
            Host host = Fresh.Playing();
            Board.Set(host, Empty, Empty, Empty, Empty, Empty, Empty, Empty, Empty, ".GGGGGGGGG", ".GGGGGGGGG");
            Board.Tray(host, F.LINE_2_VERTICAL, F.DOT, F.DOT);
            host.Execute("drag left 0 0");
            // The vertical pair fills x=0 in both rows. That gives 2 for the cells, 9 for the
            // first row and 27 for the second.
            Assert.Contains("score: 38 ", host.Screen());
            Assert.DoesNotContain("G", Board.Rows(host));
        }

        [Fact]
        public void ANewSetIsDealtWhenAllThreeArePlaced()
        {
            Host host = Fresh.Playing();
            Board.Tray(host, F.DOT, F.DOT, F.DOT);
            host.Execute("drag left 0 0");
            host.Execute("drag bottom 2 0");
            Assert.Contains("tray: left=NONE bottom=NONE right=DOT", host.Screen());
            host.Execute("drag right 4 0");
            // Placing the third piece deals a new set, so the tray line has no NONE.
            Assert.DoesNotContain("NONE", host.Screen().Split('\n')[3]);
        }

        [Fact]
        public void RotateTurnsEveryPieceAndSpendsOne()
        {
            Host host = Fresh.Playing(2);
            Board.Tray(host, F.T_TOP, F.LINE_2_VERTICAL, F.DOT);
            host.Execute("press Rotate");
            // A turn changes every piece, and DOT keeps its own form.
            Assert.Contains("tray: left=T_RIGHT bottom=LINE_2_HORISONTAL right=DOT", host.Screen());
            Assert.Contains("rotations: 1  plus: off", host.Screen());
            Assert.Contains("sound: rotate", Fresh.Take());
            // Calling RotateFigure directly spends nothing. The next press takes the count from 1
            // to 0 and switches the plus indicator on.
            host.generator.RotateFigure();
            host.Execute("press Rotate");
            Assert.Contains("rotations: 0  plus: on", host.Screen());
            host.Execute("press Rotate");
            // Pressing with no rotations left opens the shop.
            Assert.StartsWith("screen: Shop", host.Screen());
        }

        [Fact]
        public void UnlimitedRotationsAreNotSpent()
        {
            Host host = Fresh.Playing(-1);
            Board.Tray(host, F.T_TOP, F.DOT, F.DOT);
            host.Execute("press Rotate");
            Assert.Contains("tray: left=T_RIGHT", host.Screen());
            Assert.Contains("rotations: unlimited", host.Screen());
            Assert.Equal(-1, StaticUserData.rotation);
        }

        /// <summary>
        /// Full rows alternate with rows free only at odd x, so every free cell is isolated. Only
        /// DOT-sized pieces can fit.
        /// </summary>
        private static readonly string[] Sparse =
        {
            "GGGGGGGGGG", "G.G.G.G.G.", "GGGGGGGGGG", "G.G.G.G.G.", "GGGGGGGGGG",
            "G.G.G.G.G.", "GGGGGGGGGG", "G.G.G.G.G.", "GGGGGGGGGG", "G.G.G.G.G.",
        };

        [Fact]
        public void GameOverWhenNothingFitsEvenTurned()
        {
            Host host = Fresh.Playing(3);
            Board.Set(host, Sparse);
            Board.Tray(host, F.DOT, F.CUBE_2x2, F.LINE_2_VERTICAL);
            // The DOT takes (1,0). The cube and the pair fit nowhere in any turn, even with three
            // rotations, so the game ends.
            host.Execute("drag left 1 0");
            Assert.StartsWith("screen: GameOver", host.Screen());
            Assert.Contains("game over score: 1  game over best: 1", host.Screen());
            Assert.Contains("sound: gameover", Fresh.Take());
            host.Execute("press Retry");
            Assert.StartsWith("screen: Play", host.Screen());
            // Retry resets the score and empties the board.
            Assert.Contains("score: 0 ", host.Screen());
            Assert.DoesNotContain("G", Board.Rows(host));
        }

        [Fact]
        public void MissingRotationsWhenOnlyATurnWouldFit()
        {
            Host host = Fresh.Playing();
            string[] board = (string[])Sparse.Clone();
            // This bottom row frees x=1 and x=2 side by side, so only a turned LINE_2 would fit.
            // The Rotate screen is shown instead of game over.
            board[9] = "G..G.G.G.G";
            Board.Set(host, board);
            Board.Tray(host, F.DOT, F.CUBE_2x2, F.LINE_2_VERTICAL);
            host.Execute("drag left 3 2");
            Assert.StartsWith("screen: Rotate", host.Screen());
            host.Execute("press GiveUp");
            Assert.StartsWith("screen: GameOver", host.Screen());
            host.Execute("press Retry");
            host.Execute("press Shop");
            host.Execute("press Close");
            Assert.StartsWith("screen: Play", host.Screen());
        }

        [Fact]
        public void MenuShowsAnInterstitialOnTheWayBack()
        {
            Host host = Fresh.Playing();
            Board.Tray(host, F.DOT, F.DOT, F.DOT);
            host.Execute("drag left 0 0");
            host.Execute("press Menu");
            string log = Fresh.Take();
            // The interstitial is requested before the banner is hidden.
            Assert.True(log.IndexOf("plugin: ShowInterstitial") < log.IndexOf("plugin: HideBanner"));
            Assert.StartsWith("screen: Menu", host.Screen());
            Assert.Contains("menu best: 1", host.Screen());
        }

        [Fact]
        public void AGameQuitMidwayIsRestoredOnTheNextPlay()
        {
            Host host = Fresh.Playing(5);
            Board.Tray(host, F.CUBE_2x2, F.DOT, F.T_TOP);
            host.Execute("drag left 0 0");
            string rows = Board.Rows(host);
            // Quitting mid-game keeps the board, tray, score and rotation count, and the next Play
            // restores them.
            Application.Quit();
            host = Fresh.Game(true);
            host.Execute("press Play");
            Assert.Equal(rows, Board.Rows(host));
            Assert.Contains("tray: left=NONE bottom=DOT right=T_TOP", host.Screen());
            // Best stays 0 because the quit game never ended.
            Assert.Contains("score: 4  best: 0  rotations: 5", host.Screen());
        }

        [Fact]
        public void LinksOpenTheStorePages()
        {
            Host host = Fresh.Game();
            // Each of the five link buttons must log its own store URL.
            foreach (string b in new[] { "Like", "MoreGames", "Banner1", "Banner2", "Banner3" }) host.Execute("press " + b);
            string log = Fresh.Take();
            Assert.Contains("open url: market://details?id=com.PeldaBex.BlockPuzzleStone", log);
            Assert.Contains("open url: market://search?q=pub:Sample Studio Team", log);
            Assert.Contains("open url: market://details?id=com.PeldaBex.GlowBlockPuzzle", log);
            Assert.Contains("open url: market://details?id=com.PeldaBex.EgyptBlockPuzzle", log);
            Assert.Contains("open url: market://details?id=com.PeldaBex.MagicBlockPuzzle", log);
        }

        [Fact]
        public void EscapeQuitsFromTheMenuOnly()
        {
            Host host = Fresh.Playing();
            // Escape during play does nothing. Only from the menu does it quit.
            host.Execute("key escape");
            Assert.False(Engine.HasQuit);
            host.Execute("press Menu");
            host.Execute("key escape");
            Assert.True(Engine.HasQuit);
        }

        [Fact]
        public void ShopOpensAndCloses()
        {
            Host host = Fresh.Playing();
            host.Execute("press Shop");
            Assert.StartsWith("screen: Shop", host.Screen());
            host.Execute("press Close");
            Assert.StartsWith("screen: Play", host.Screen());
            Assert.Contains("sound: menu_click", Fresh.Take());
        }
    }
}
