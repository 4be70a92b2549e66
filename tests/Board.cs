// Sets up a board and a tray through the game's own calls, for tests that need a known position.
using Example;
using UnityEngine;

namespace Tests
{
    public static class Board
    {
        /// <summary>Rows top (9) first; '.' free, any other letter a busy green cell.</summary>
        public static void Set(Host _host, params string[] _rows)
        {
            // Row strings run top first, so row 9 - y is read; for example _rows[0][3] sets node
            // (3, 9) and _rows[9][0] node (0, 0). Each call needs ten rows of at least ten
            // characters.
            for (int y = 0; y < 10; y++)
            {
                for (int x = 0; x < 10; x++)
                {
                    Node node = _host.generator.mapNodes[x, y];
                    node.isBusy = _rows[9 - y][x] != '.';
                    node.ChangeColor(node.isBusy ? Enums.ColorNode.GREEN : Enums.ColorNode.GREY);
                }
            }
        }

        public static void Tray(Host _host, Enums.FigureForm _left, Enums.FigureForm _bottom, Enums.FigureForm _right)
        {
            Generator gen = _host.generator;
            // The candidate count is rebuilt from the forms that are not NONE, so a tray with one
            // NONE slot leaves two candidates; each group is cleared and deactivated first.
            gen.count_figure_candidate = 0;
            FigureGroup[] groups = { gen.figure_group_left, gen.figure_group_bottom, gen.figure_group_right };
            Enums.FigureForm[] forms = { _left, _bottom, _right };
            for (int i = 0; i < 3; i++)
            {
                groups[i].ClearForm();
                groups[i].current = forms[i];
                groups[i].isActive = false;
                if (forms[i] == Enums.FigureForm.NONE) continue;
                groups[i].InitFigure(forms[i]);
                gen.count_figure_candidate++;
            }
            Engine.Run(1f);
        }

        public static string Rows(Host _host)
        {
            string[] lines = _host.Screen().Split('\n');
            // Ten screen lines starting at index 4, which this helper takes to be the board rows.
            return string.Join("\n", lines, 4, 10);
        }
    }
}
