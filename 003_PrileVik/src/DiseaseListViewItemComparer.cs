/*
 * Orders ListView rows for sorting by the column chosen at construction. Columns 8 and 9 share one
 * text key built from subitems 8, 9 and 5. Column 1 is compared as a decimal number and any other
 * column by its text, and a nonzero sort flag reverses those two cases but not the combined key.
 */
using System.Collections;
using System.Windows.Forms;
using System;

namespace PrileVik
{
    public class DiseaseListViewItemComparer : System.Collections.IComparer
    {
        private int _column;
        /// <summary>
        /// Nonzero means descending: Compare negates the result for column 1 and for plain text
        /// columns.
        /// </summary>
        private int _desisesort;

        public DiseaseListViewItemComparer(int col, int iSort)
        {
            _column = col;
            _desisesort = iSort;
        }

        //xがyより小さいときは負数、大きいときは正数、同じときは0を返す
        public int Compare(object x, object y)
        {
        	int result = 0;
            ListViewItem itemX = (ListViewItem)x;
            ListViewItem itemY = (ListViewItem)y;

            // Either column gives the same key, so both sort alike and the sort flag is not
            // applied here.
            if ( _column == 8 || _column == 9 )
            {
				string x1,y1,x2,y2;
				x1="";
				y1="";
				x2="";
				y2="";
			    if (itemX.SubItems[8].Text == "" || itemX.SubItems[8].Text == "なし")
                {
                    x1 = "原疾患ワ";
                }
                else
                {
                    x1 = itemX.SubItems[8].Text;
                }
			    if (itemY.SubItems[8].Text == "" || itemY.SubItems[8].Text == "なし")
                {
                    y1 = "原疾患ワ";
                }
                else
                {
                    y1 = itemY.SubItems[8].Text;
                }
				//その他診断名がなし、または、空の場合、空白文字にして、診断名と比較できるようにする
                if (itemX.SubItems[9].Text == "" || itemX.SubItems[9].Text == "なし")
                {
                    x2 = "";
                }
                else
                {
                    x2 = itemX.SubItems[9].Text;
                }
                if (itemY.SubItems[9].Text == "" || itemY.SubItems[9].Text == "なし")
                {
                    y2 = "";
                }
                else
                {
                    y2 = itemY.SubItems[9].Text;
                }
		            
                // Example: subitem 8 "A", subitem 9 "なし" and subitem 5 "3" give the key "A3", so
                // subitem 5 breaks ties between equal names.
                x1 += x2 + itemX.SubItems[5].Text;
                y1 += y2 + itemY.SubItems[5].Text;
                result = String.Compare(x1, y1);
				
            }
            else
            {
            	if ( _column == 1 )
            	{
            	     // Decimal.Parse throws if either cell is empty or not numeric, so column 1
            	     // must hold number text.
            	     result= Decimal.Compare(Decimal.Parse(itemX.SubItems[_column].Text), Decimal.Parse(itemY.SubItems[_column].Text));
					 if (_desisesort != 0) result = result * -1;
            	}
            	else
            	{
		            result = String.Compare(itemX.SubItems[_column].Text, itemY.SubItems[_column].Text);
		            if (_desisesort != 0) result = result * -1;
		        }
            }        
            return result;
        }
    }
}
