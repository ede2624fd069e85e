/*
 * Inspector-set streamline counts, plain and mirrored, with no behaviour.
 */
using UnityEngine;

public class StreamHUB : MonoBehaviour
{
	public int streamlineCount;
	public int streamlineMirroredCount;
}
