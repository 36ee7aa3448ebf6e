/*
 * Plays the turn's animations and restores the map afterwards. startAnimations hides connection,
 * port-anchor and region-anchor views and disables the map collider. On its first setup it finds
 * the scene map, adds an AnimationController and collects one colour per nation; it then starts
 * the controller's loop. FinishAnimations restores the sea anchors and the collider, resets the
 * scenario orders, clears isPlaying and calls the callback that startAnimations stored.
 * startAnimations must therefore run before FinishAnimations. Meanwhile Update lets the player
 * speed up or slow down playback, and HeapSort orders move orders by round.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AnimationManager : MonoSingleton<AnimationManager>
{

    public Map map;
    /// <summary>
    /// Created and given the map only by the first startAnimations call that finds map null; later
    /// calls reuse it.
    /// </summary>
    private AnimationController controller;
    /// <summary>
    /// Callback stored by startAnimations and invoked as the very last step of FinishAnimations.
    /// </summary>
    private PointeurFonction pointeurFonction;
    public bool isPlaying;
    /// <summary>
    /// Holds one graphic colour per nation in nation index order, rebuilt only when the map is
    /// first set up.
    /// </summary>
    public List<Color> listColor = new List<Color>();

    public float time = 1;

    // Use this for initialization
    void Start()
    {
    }

	public void startAnimations(PointeurFonction del)
	{
		// Only the first view of each region is touched; sea regions with no port anchor skip just
		// the anchor step.
		foreach(Region region in GameController.Instance.regions.list)
		{
			RegionView[] views = GameController.Instance.regions.viewForRegion(region);
			views[0].showConnectionViews(false);
            if ((views[0] as SeaRegionView) != null)
            {
				RegionAnchorView anchorView = (views[0] as SeaRegionView).seaPortAnchorView();

				if (anchorView == null)
				{
					continue;
					
				}

				anchorView.show(false);
			}
		}

        isPlaying = true;
        // Map lookup, controller creation and colour collection run only while map is still null,
        // so they happen once unless map is cleared.
        if (map == null)
        {
            map = GameObject.Find("S_GameScene").GetComponent<GameScene>().map;
            controller = this.gameObject.AddComponent<AnimationController>();

			// Obtenir les couleurs des factions
			listColor.Clear();
			for (int i = 0; i < GameController.Instance.nations.count; i++)
			{
				listColor.Add(GameController.Instance.nations.nationAtIndex(i).graphic);
			}

            controller.setMap(map);
        }
        // init runs on every start, unlike the one-time setup above.
        controller.init();

        this.pointeurFonction = del;
        map.showRegionsAnchors(RegionAnchorType.Unit,false);
        map.showRegionsAnchors(RegionAnchorType.Burning,false);
        map.showRegionsAnchors(RegionAnchorType.EcoHelped,false);
        map.showRegionsAnchors(RegionAnchorType.NewlyAcquired, false);
        map.showRegionsAnchors(RegionAnchorType.Spied,false);
        map.showRegionsAnchors(RegionAnchorType.Subverted,false);
        // The collider stays off for the whole playback so the map takes no clicks;
        // FinishAnimations turns it back on.
        map.GetComponent<Collider>().GetComponent<Collider>().enabled = false;

		// Each start resets playback to normal speed, discarding any speed-up left from Update.
		Time.timeScale = 1f;

        controller.launchAnimationLoop();
    }

    /// <summary>
    /// Uses the map and callback stored by startAnimations; the callback runs after orders are
    /// reset and isPlaying is false.
    /// </summary>
    public void FinishAnimations()
    {
		foreach(Region region in GameController.Instance.regions.list)
		{
			RegionView[] views = GameController.Instance.regions.viewForRegion(region);
			if (views[0] as SeaRegionView != null)
			{
				(views[0] as SeaRegionView).updateAnchorsView();
			}
		}

        map.GetComponent<Collider>().GetComponent<Collider>().enabled = true;
        GameController.Instance.scenario.orders.reset();
        this.isPlaying = false;
        this.pointeurFonction();
    }
    // Update is called once per frame
    void Update()
    {
        // Plus multiplies speed by 1.5 up to 100 and minus halves it down to 1, so 1 becomes 1.5
        // then 2.25, and minus from 2.25 gives 1.125 then 1.
        if (Input.GetKeyDown(KeyCode.Plus) || Input.GetKeyDown(KeyCode.KeypadPlus))
            Time.timeScale = Mathf.Min(100,Time.timeScale * 1.5f);
        else
            if (Input.GetKeyDown(KeyCode.Minus) || Input.GetKeyDown(KeyCode.KeypadMinus))
                Time.timeScale = Mathf.Max(1, Time.timeScale * 0.5f);
    }

    public Quaternion look(Vector3 posCible, Vector3 posTransform)
    {
        //On calcule le vecteur de la cible vers l'objet et on cree un quaternion a l'aide de la fonction lookRotation
        return Quaternion.LookRotation(posCible - posTransform);
    }

    /// <summary>
    /// Sorts in place by ascending round and returns the same array; for rounds 3,1,2 the heap puts
    /// 3 first, then each pass swaps the max to the end, giving 1,2,3.
    /// </summary>
    public static MoveOrder[] HeapSort(MoveOrder[] input)
    {
        int n = input.Length;
        //We begin by building a max heap thanks to the function MaxHeapify
        for (int k = ((n - 1) / 2); k >= 0; k--)
        {
            // Starting at (n-1)/2 covers every node that can have a child; leaves are already
            // heaps.
            MaxHeapify(input, n, k);
        }

        //then we sort the value in the order
        for (int k = input.Length - 1; k > 0; k--)
        {
            MoveOrder temp = input[k];

            input[k] = input[0];
            input[0] = temp;

            // Shrinking the heap size keeps the already placed maxima at the end out of later
            // sifts.
            n--;
            MaxHeapify(input, n, 0);
        }

        return input;
    }

    /// <summary>
    /// Sifts input[index] down inside the first heapSize items, with children at 2i+1 and 2i+2,
    /// recursing until the parent beats both.
    /// </summary>
    private static void MaxHeapify(MoveOrder[] input, int heapSize, int index)
    {
        //We compare the round we are on to the different values store in the tree to store indefinitly in the root the 
        //max value
        int left = (index + 1) * 2 - 1;
        int right = (index + 1) * 2;

        int largest = 0;

        if (left < heapSize && input[left].round > input[index].round)
        {

            largest = left;
        }
        else
        {
            largest = index;
        }

        if (right < heapSize && input[right].round > input[largest].round)
        {
            largest = right;

        }

        // Only a strictly larger child causes a swap, so equal rounds are left in place, but the
        // sort as a whole does not keep their original order.
        if (largest != index)
        {
            MoveOrder temp = input[index];
            input[index] = input[largest];
            input[largest] = temp;
            MaxHeapify(input, heapSize, largest);
        }
    }


    /// <summary>
    /// Takes frequence*time steps waiting 1/frequence seconds each, blending from the nation colour
    /// by i/(frequence*time); for example 10 Hz over 1 s gives ten steps of 0.1, and when the
    /// product is not whole, as with 2.5, the last step stops at 0.8.
    /// </summary>
    IEnumerator LerpRegionColor(Color cible, RegionView regionView, float frequence,float time,
        CoroutineParam coParam = CoroutineParam.NULL)
    {


        float click = (1f / (frequence * time));
        Color baseColor = regionView.nation.graphic;

        for (int i = 1; i <= frequence * time; i++)
        {

            float percent = click * i;

            Color color = Color.Lerp(baseColor, cible, percent);

            regionView.setColor(color);

            yield return new WaitForSeconds((1f / frequence) );
        }
    }

    /// <summary>
    /// Uses the same step scheme as the colour blend, starting from the position the object has
    /// when the coroutine begins.
    /// </summary>
    IEnumerator LerpPos(Vector3 cible, Transform obj, float frequence, float time,
        CoroutineParam coParam = CoroutineParam.NULL)
    {

        float click = (1f / (frequence * time));
        Vector3 BasePose = obj.position;

        for (int i = 1; i <= frequence * time; i++)
        {
            float percent = click * i  ;
            obj.position = Vector3.Lerp(BasePose, cible, percent);

            yield return new WaitForSeconds((1f / frequence));
        }
    }
}
