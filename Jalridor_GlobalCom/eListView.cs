using System.Windows.Forms;

namespace Jalridor_GlobalCom
{
    public enum ColumnType
    {
        Text
    }

    /// <summary>
    /// ListView cujas linhas e colunas se encontram pela chave.
    /// </summary>
    public class eListView : ListView
    {
        public void AppendColumn(string key, string header, int width, HorizontalAlignment align, ColumnType type, int decimals, string format)
        {
            AppendColumn(key, header, width, align, type, decimals, format, false);
        }

        /// <param name="hidden">Coluna só para dados, sem largura.</param>
        public void AppendColumn(string key, string header, int width, HorizontalAlignment align, ColumnType type, int decimals, string format, bool hidden)
        {
            Columns.Add(key, header, hidden ? 0 : width, align, -1);
        }

        /// <summary>
        /// Acrescenta a linha com esta chave; uma chave já listada mantém a sua única linha.
        /// </summary>
        public ListViewItem AddNewItem(string key)
        {
            if (Items.ContainsKey(key))
                return Items[key];
            ListViewItem item = Items.Add(key, "", -1);
            while (item.SubItems.Count < Columns.Count)
                item.SubItems.Add("");
            return item;
        }

        public void setColumnValue(string rowKey, string columnKey, object value)
        {
            ListViewItem.ListViewSubItem cell = Items[rowKey].SubItems[Columns[columnKey].Index];
            cell.Tag = value;
            cell.Text = value == null ? "" : value.ToString();
        }

        public object getColumnValue(int row, string columnKey)
        {
            ListViewItem.ListViewSubItem cell = Items[row].SubItems[Columns[columnKey].Index];
            return cell.Tag ?? cell.Text;
        }

        /// <summary>
        /// O valor da coluna na linha selecionada.
        /// </summary>
        public object getColumnValue(string columnKey)
        {
            return getColumnValue(SelectedIndices[0], columnKey);
        }

        /// <param name="asText">O texto mostrado, em vez do valor guardado.</param>
        public object getColumnValue(string columnKey, bool asText)
        {
            return asText ? SelectedItems[0].SubItems[Columns[columnKey].Index].Text : getColumnValue(columnKey);
        }

        /// <summary>
        /// Seleciona a linha e mostra-a; falha para uma linha que não existe.
        /// </summary>
        public void setSelectedItem(int row)
        {
            ListViewItem item = Items[row];
            SelectedItems.Clear();
            item.Selected = true;
            item.Focused = true;
            item.EnsureVisible();
        }
    }
}
