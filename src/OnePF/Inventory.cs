/*
 * Gives an empty inventory text form: ToString always returns {purchaseMap:{},skuMap:{}} with no
 * entries.
 */
using System.Text;

namespace OnePF
{
	public class Inventory
	{
		public override string ToString()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("{purchaseMap:{");
			stringBuilder.Append("},");
			stringBuilder.Append("skuMap:{");
			stringBuilder.Append("}");
			stringBuilder.Append("}");
			return stringBuilder.ToString();
		}
	}
}
