/*
 * Extends the GameSparks socket interface with calls that raise its open, close, error and message
 * callbacks, plus an Update poll and an id.
 */
namespace GameSparks.Platforms
{
	public interface IControlledWebSocket : IGameSparksWebSocket
	{
		void TriggerOnClose();

		void TriggerOnOpen();

		void TriggerOnError(string message);

		void TriggerOnMessage(string message);

		bool Update();

		int SocketId { get; }
	}
}
