using System.Windows.Forms;
namespace N0
{
	public class T2 : Button
	{
	}
}
