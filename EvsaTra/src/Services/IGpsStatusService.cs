/*
 * Single asynchronous call that prompts for GPS to be enabled and yields a bool outcome.
 */
using System.Threading.Tasks;

namespace EvsaTra.Services
{
	public interface IGpsStatusService
	{
		Task<bool> PromptGpsEnableAsync();
	}
}
