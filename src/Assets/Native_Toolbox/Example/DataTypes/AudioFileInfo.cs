/// <summary>
/// Plain holder for one audio item's title, artist, duration, URI and art-file path.
/// </summary>
public class AudioFileInfo 
{
	public string title		= string.Empty;
	public string artist	= string.Empty;
	public float  duration	= 0.0f;
	public string uri		= string.Empty;
	public string artFile	= string.Empty;
}
