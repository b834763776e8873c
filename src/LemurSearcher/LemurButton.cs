/*
 * Button subtype with no added behavior, used for the form's two hint buttons.
 */
using System.Windows.Forms;
namespace LemurSearcher
{
	public class LemurButton : Button
	{
	}
}
