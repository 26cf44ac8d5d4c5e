/// <summary>
/// Message keys. Each Messenger&lt;T&gt; keeps its own listeners for the same key.
/// </summary>
public enum MessengerMessageType
{
	InitialSceneSetupBegin,
	InitialSceneSetupEnd,
	LoadSavedGameData,
	PreSavedGameData,
	OpenFileCabinet,
	CloseFileCabinet,
	EndConversation
}
