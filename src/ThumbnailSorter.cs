/*
 * Reorders the thumbnail objects under this transform by file date or by filename, and shows the
 * checkmark for the chosen order. SortByDate and SortName each gather the direct children's
 * ImageBlueCat components in sibling order, sort a copy with the static sorters, reverse it for
 * descending, then move each child to its sorted position. Each sort shows one checkmark and hides
 * the other three.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ThumbnailSorter : MonoBehaviour
{
	public GameObject dateAscCheck;
	public GameObject dateDescCheck;
	public GameObject nameAscCheck;
	public GameObject nameDescCheck;

	public ImageBlueCat[] GetImageBlueCatsArray()
	{
		// Also searches this object itself and deeper descendants, skipping inactive ones, unlike
		// GetImageBlueCatsList, which reads only direct children.
		return gameObject.GetComponentsInChildren<ImageBlueCat> ();
	}

	public List<ImageBlueCat> GetImageBlueCatsList()
	{
		List<ImageBlueCat> imageList = new List<ImageBlueCat>();

		for (var i = 0; i < transform.childCount; i++)
		{
			imageList.Add (transform.GetChild (i).GetComponent<ImageBlueCat> ()); 
		}

		return imageList;
	}

	public static void SortImageListByFilename (List<ImageBlueCat> imageList)
	{
		imageList.Sort (delegate (ImageBlueCat callA, ImageBlueCat callB)
			{
				// Only the filename part is compared, ordinally and ignoring case, so "A.png"
				// sorts before "b.png" whatever folders they sit in.
				return String.Compare (AlbumCommon.getFilenameFromFilenameWithPath (callA.imageURL),
					AlbumCommon.getFilenameFromFilenameWithPath (callB.imageURL),StringComparison.OrdinalIgnoreCase);
			});
	}

	public static void SortImageListByDate (List<ImageBlueCat> imageList)
	{
		// The file date is read for both items on every comparison, and the earliest date comes
		// first.
		imageList.Sort (delegate (ImageBlueCat callA, ImageBlueCat callB) { return FileHelper.getFileDate (callA.imageURL).CompareTo (FileHelper.getFileDate (callB.imageURL)); });
	}	

	public void SortByDate(bool isAscending)
	{
		List<ImageBlueCat> imageList = new List<ImageBlueCat> ();

		int childIndex;

		for (childIndex = 0; childIndex < transform.childCount; childIndex++) 
		{
			imageList.Add (transform.GetChild (childIndex).GetComponent<ImageBlueCat> ()); 
		}

		// Sorting a copy leaves imageList in the old sibling order for the matching loop below.
		List<ImageBlueCat> sortedList = new List<ImageBlueCat> (imageList);

		SortImageListByDate (sortedList);

		if (isAscending == false) 
		{
			sortedList.Reverse ();
		}

		for (int i = 0; i < sortedList.Count; i++)
		{
			System.DateTime sortedDate = FileHelper.getFileDate (sortedList [i].imageURL);

			for (int j = 0; j < imageList.Count; j++) 
			{
				// Items are matched by identity, so children with equal dates each move once.
				if(imageList[j] == sortedList[i])
				{

					// Placing items in order 0, 1, 2 keeps earlier placements fixed: children
					// [C,A,B] sorted to [A,B,C] become [A,C,B] after A, then [A,B,C] after B.
					imageList[j].gameObject.transform.SetSiblingIndex(i);
					break;
				}
			}
		}

		if (isAscending == true) 
		{
			dateAscCheck.SetActive(true);
			dateDescCheck.SetActive(false);
		} 
		else 
		{
			dateAscCheck.SetActive(false);
			dateDescCheck.SetActive(true);
		}

		// Both name checkmarks are hidden so only the date mark shows.
		nameDescCheck.SetActive(false);
		nameAscCheck.SetActive(false);
	}

	public void SortName(bool isAscending)
	{
		List<ImageBlueCat> imageList = new List<ImageBlueCat> ();

		int childIndex;

		for (childIndex = 0; childIndex < transform.childCount; childIndex++) 
		{
			imageList.Add (transform.GetChild (childIndex).GetComponent<ImageBlueCat> ()); 
		}

		List<ImageBlueCat> sortedList = new List<ImageBlueCat> (imageList);

		SortImageListByFilename (sortedList);

		if (isAscending == false) 
		{
			sortedList.Reverse ();
		}

		for (int i = 0; i < sortedList.Count; i++)
		{
			for (int j = 0; j < imageList.Count; j++) 
			{
				// Items are matched by identity, so children with the same imageURL each move once.
				if(imageList[j] == sortedList[i])
				{
					imageList[j].gameObject.transform.SetSiblingIndex(i);
					break;
				}
			}
		}

		if (isAscending == true) 
		{
			nameDescCheck.SetActive(false);
			nameAscCheck.SetActive(true);
		} 
		else 
		{
			nameDescCheck.SetActive(true);
			nameAscCheck.SetActive(false);
		}

		// Both date checkmarks are hidden so only the name mark shows.
		dateAscCheck.SetActive(false);
		dateDescCheck.SetActive(false);
	}

	/// <summary>
	/// Hides all four checkmarks without changing the children's order.
	/// </summary>
	public void resetSortingCheckmarksAndBools()
	{
		dateAscCheck.SetActive(false);
		dateDescCheck.SetActive(false);
		nameDescCheck.SetActive(false);
		nameAscCheck.SetActive(false);
	}

	public void SelectAllChildrenThumbnails()
	{
		// Calls SelectAll on the first ImageSelector found on this object or its children.
		GetComponentInChildren<ImageSelector> ().SelectAll ();
	}
}
