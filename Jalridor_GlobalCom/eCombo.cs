/*
 * A ComboBox whose items come from parsing the Lista string into pairs of key and text. The box
 * shows the text, Chave reads or selects an item by key, and onSelClick passes on the chosen key
 * when the user commits a choice. Setting Lista replaces all items, so any selection is lost.
 */
using System;
using System.Windows.Forms;

namespace Jalridor_GlobalCom
{
    /// <summary>
    /// ComboBox preenchida por uma lista "chave:texto;chave:texto;", que mostra os textos e se lê e escolhe pela chave.
    /// </summary>
    public class eCombo : ComboBox
    {
        public delegate void onSelClickEventHandler(object Sender, string Chave);

        /// <summary>
        /// Quando o utilizador escolhe um item, com a chave desse item.
        /// </summary>
        public event onSelClickEventHandler onSelClick;

        private string mLista = "";

        private class Item
        {
            public string Chave;
            public string Texto;

            public override string ToString()
            {
                return Texto;
            }
        }

        public string Lista
        {
            get { return mLista; }
            set
            {
                mLista = value;
                Items.Clear();
                foreach (string entry in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Splits at the first colon only, so the text may itself hold colons: "1:a:b"
                    // gives key "1" and text "a:b". An entry with no colon gets empty text.
                    string[] parts = entry.Split(new[] { ':' }, 2);
                    Items.Add(new Item { Chave = parts[0], Texto = parts.Length > 1 ? parts[1] : "" });
                }
            }
        }

        public string Chave
        {
            get
            {
                Item item = SelectedItem as Item;
                return item == null ? "" : item.Chave;
            }
            set
            {
                // Clearing first leaves nothing selected when no item has the key. With duplicate
                // keys, the first match wins.
                SelectedIndex = -1;
                foreach (Item item in Items)
                {
                    if (item.Chave == value)
                    {
                        SelectedItem = item;
                        break;
                    }
                }
            }
        }

        protected override void OnSelectionChangeCommitted(EventArgs e)
        {
            base.OnSelectionChangeCommitted(e);
            if (onSelClick != null)
                onSelClick(this, Chave);
        }
    }
}
