/*
 * Holds the settings of a back-office list grid, filled by chained calls that each change one part
 * and return the same instance. The constructor fixes the list API's controller and action, the
 * Add methods append to lists in call order, and SetLanguage replaces all four translation texts
 * at once, turning null into empty so readers never meet null.
 */
using System.Collections.Generic;
using Lanravia.Enum;

namespace Lanravia
{
    public static partial class UIContextBase
    {
        /// <summary>
        /// A back-office list: its columns, row buttons, toolbar buttons and search fields, and
        /// the list API that gives its rows.
        /// </summary>
        public class FlexiGrid
        {
            /// <summary>
            /// Controller and action are set only here; their setters are private, so a grid's API
            /// cannot change after construction.
            /// </summary>
            public FlexiGrid(string controller, string action)
            {
                Controller = controller;
                Action = action;
            }
            public string Controller { get; private set; }
            public string Action { get; private set; }
            /// <summary>
            /// Stays false until SetUsePager(true) is called.
            /// </summary>
            public bool UsePager { get; private set; }
            /// <summary>
            /// The lists are created with the object and only appended to, so their order is the
            /// order of the Add calls and duplicates are kept.
            /// </summary>
            public List<GridColumn> Columns { get; } = new List<GridColumn>();
            public List<GridColumnButton> ColumnButtons { get; } = new List<GridColumnButton>();
            public List<GridButton> Buttons { get; } = new List<GridButton>();
            public List<GridSearch> Searches { get; } = new List<GridSearch>();
            public LanguageType Language { get; private set; }
            /// <summary>
            /// Translations of search, button, grid and alert texts, one "text=translation" a line.
            /// </summary>
            public string SearchTranslate { get; private set; } = string.Empty;
            public string ButtonTranslate { get; private set; } = string.Empty;
            public string GridTranslate { get; private set; } = string.Empty;
            public string AlertTranslate { get; private set; } = string.Empty;

            public FlexiGrid SetUsePager(bool usePager)
            {
                UsePager = usePager;
                return this;
            }
            public FlexiGrid AddGridColumn(GridColumn column)
            {
                Columns.Add(column);
                return this;
            }
            public FlexiGrid AddGridColumnButton(GridColumnButton button)
            {
                ColumnButtons.Add(button);
                return this;
            }
            public FlexiGrid AddGridButton(GridButton button)
            {
                Buttons.Add(button);
                return this;
            }
            public FlexiGrid AddGridSearch(GridSearch search)
            {
                Searches.Add(search);
                return this;
            }
            /// <summary>
            /// Each call overwrites all four texts; a null argument clears that text to empty
            /// rather than keeping an earlier value.
            /// </summary>
            public FlexiGrid SetLanguage(LanguageType language, string searchTranslate, string buttonTranslate, string gridTranslate, string alertTranslate)
            {
                Language = language;
                SearchTranslate = searchTranslate ?? string.Empty;
                ButtonTranslate = buttonTranslate ?? string.Empty;
                GridTranslate = gridTranslate ?? string.Empty;
                AlertTranslate = alertTranslate ?? string.Empty;
                return this;
            }
        }
    }
}
