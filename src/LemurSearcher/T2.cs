using System.Windows.Forms;
namespace LemurSearcher
{
	public class T2 : Button
	{
	}
}
