/*
 * Displays a number as a row of instantiated digit prefabs parented under this transform. Each Set
 * destroys the previous digits, clamps the number to 0..max, and builds the new digits from the
 * most significant one down.
 */
using UnityEngine;
using System.Collections.Generic;

public class NumberTextImage : MonoBehaviour {

    [SerializeField]
    private int max = 0;

    // 0 から 9 の数字画像
    [SerializeField]
    private GameObject[] numberImage;

    List<GameObject> imageList = new List<GameObject>();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void Set( int number) {
        ImageListClear();

        List<int> list = new List<int>();

        // Because max defaults to 0, every number shows as 0 unless max is set in the Inspector.
        if( number >= max)
            number = max;
        if( number < 0)
            number = 0;

        // The do-while ensures that 0 still yields one digit. For example, 305 collects 5, 0, 3 in
        // that order.
        do{

            list.Add( number % 10);
            number /= 10;

        } while( number > 0);

        // The digits are instantiated in reverse of collection order, so 305 appears as 3, 0, 5.
        // numberImage must hold one prefab for each digit 0 to 9.
        for( int i = list.Count - 1; i >= 0; i--) {

            imageList.Add( Instantiate(numberImage[list[i]]));
            // Passing false keeps the prefab's local transform values instead of preserving its
            // world position.
            imageList[imageList.Count-1].transform.SetParent(transform,false);

            imageList[imageList.Count-1].transform.localScale = new Vector3( 1,1,1);
        }

    }

    void ImageListClear() {
        
        foreach (var go in imageList)
        {
            Destroy(go);   
        }
        imageList.Clear();
    }

}
