/*
 * Holds a single product title string, with no validation or behaviour.
 */
using System.Windows.Forms;

namespace MiroVik
{
    public class Product
    {
        public string pd_title { get; set; }
    }

}
