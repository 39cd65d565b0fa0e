/*
 * Picks the copy-text converter for the active tab. The CALC and CURSOR tabs send the active grid
 * of their ListGrid to the grid converter. Every other tab key sends the marker grid to the marker
 * converter.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace VenusGraphController.UserControllers
{
    public class DgvToCopyStringFactory : IDgvToCopyStringFactory
    {
        /// <summary>
        /// Handles the calc and cursor grids.
        /// </summary>
        private IDgvToCopyStringConverter dgvConverter;

        /// <summary>
        /// Handles the marker grid, which has a different column layout.
        /// </summary>
        private IDgvToCopyStringConverter markerConverter;

        public DgvToCopyStringFactory(IDgvToCopyStringConverter dgvConverter, IDgvToCopyStringConverter markerConverter)
        {
            this.dgvConverter = dgvConverter;
            this.markerConverter = markerConverter;
        }

        public StringBuilder New(TABKEY tabkey, ListGrid calcGrid, ListGrid cursorGrid, DataGridView markerGrid)
        {
            if (tabkey == TABKEY.CALC)
                return dgvConverter.Convert(calcGrid.ActiveGrid);

            if (tabkey == TABKEY.CURSOR)
                return dgvConverter.Convert(cursorGrid.ActiveGrid);

            // Reached for any TABKEY other than CALC and CURSOR.
            return markerConverter.Convert(markerGrid);
        }
    }
}
