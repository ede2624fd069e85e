/*
 * Builds a stream hub and fills it with streamline objects when the component awakes, in edit mode
 * too because of the attribute. Each spawned child gets a stream index, and the hub's counters
 * record how many normal and mirrored children were made.
 */
using UnityEngine;

[ExecuteInEditMode]
public class EditorStreamSpawn : MonoBehaviour
{
    public GameObject streamLine;
    public int streamsToSpawn;
    public bool mirror;
    public GameObject streamHUB;
    public int streamIncrement = 1;
    private void Awake()
    {
        StreamsInitialization();
    }

    public void StreamsInitialization()
    {
        GameObject hub = Instantiate(streamHUB);
        // streamIncrement must be positive: with streamsToSpawn 10 and an increment of 3, indices
        // 0, 3, 6 and 9 are spawned, but an increment of zero or less never ends the loop.
        for (int i = 0; i < streamsToSpawn; i += streamIncrement)
        {
            var streamInstance = Instantiate(streamLine);
            streamInstance.transform.SetParent(hub.transform);
            streamInstance.GetComponent<CSV_StreamLineRenderer>().streamNumber = i;
            hub.GetComponent<StreamHUB>().streamlineCount++;
            if (mirror)
            {
                GameObject mirroredInstance = Instantiate(streamLine);
                mirroredInstance.transform.SetParent(hub.transform);
                mirroredInstance.GetComponent<CSV_StreamLineRenderer>().streamNumber = i;
                // A mirrored value of -1 flips the sign of the Z coordinate that the renderer
                // computes, so this twin shares index i but is drawn on the opposite side.
                mirroredInstance.GetComponent<CSV_StreamLineRenderer>().mirrored = -1;
                hub.GetComponent<StreamHUB>().streamlineMirroredCount++;
            }
        }
    }


}
