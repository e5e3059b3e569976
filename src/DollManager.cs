using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DollManager : MonoBehaviour {

	private const int topSortingOrder 			=  6 ;
	private const int bottomSortingOrder 		=  4 ;
	private const int necklaceSortingOrder 		=  7 ;
	private const int shoesSortingOrder 		=  5 ;
	private const int accessoriesSortingOrder 	=  9 ;

	public static DollManager Instance;				// The single instance of the character customization screen.

	public SpriteRenderer HeadRenderer;				// The character's head renderer.

	public SpriteRenderer BodyRenderer;				// The character's body renderer.

	public Transform TopTransform;					// The transform to use while parenting the clothes.

	public Transform AllBottomTransform;			// The transform to use while parenting the skirts.

	public Transform PantBottomTransform;			// The transform to use while parenting the Pants.

	public Transform NecklaceTransform;				// The transform to use while parenting the necklaces.

	public Transform ShoeTransform;					// The transform to use while parenting the shoes.

	public Transform AccessoriesTransform;			// The transform to use while parenting the accessories.

	public Transform PantBottomSwiper; 				// The panel containing the different bottoms.

	public Transform AllBottomSwiper; 				// The panel containing the different bottoms.

	[NonSerialized]
	public Transform CurrentSelectedDress;			// The currently selected dress.

	[NonSerialized] 
	public bool CloseColorPanel; 					// Description: To close the ColorPanel

	// Clear the instance reference on destroy.
	private void OnDestroy ()
	{
		CurrentSelectedDress 					= 	 null 									;
		TopTransform             				= 	 null 									;
		AllBottomTransform       				= 	 null 									;
		PantBottomTransform      				= 	 null 									;
		NecklaceTransform        				= 	 null 									;
		ShoeTransform            				= 	 null 									;
		AccessoriesTransform     				= 	 null 									;
		PantBottomSwiper         				= 	 null 									;
		AllBottomSwiper          				= 	 null 									;
		HeadRenderer             				= 	 null 									;
		BodyRenderer             				= 	 null 									;
		Instance                      		    = 	 null 									;
	}

	// Use this for initialization
	private void Start ()
	{
		Instance 								= 	this 									;

		// Description: To remove the doll Selection from the stack and adding Closet back
		// into the stack
		BackButtonPress.Instance.RemoveFromStack( ScreenTypes.DollSelection );
		BackButtonPress.Instance.AddToStack( ScreenTypes.Closet );

		StartCoroutine ( UpdateInitialProps () );
#if DEBUG_MODE
        Debug.Log("Try dress in closet : " + Helper.TryOnDress.dressId);
#endif
	}


	// WE WILL SETUP THE DRESS THAT WE HAVE SELECTED FROM THE PREVIOUS SELECTION SCREEN
	private IEnumerator UpdateInitialProps ()
	{
		Color col 								= 	Color.white ;
		col.a                                   =   0.00f   ;

		// WAIT FOR ALL THE SPRITE TO INITIALIZE

		while ( !SpriteHelper.Instance.isDoneEdited )
		{
		    yield return new WaitForEndOfFrame ();
		}

		HeadRenderer.sprite 					= 	SpriteHelper.Instance.GetHead( Helper.selectedDoll );
		Sprite leftHead      				    = 	SpriteHelper.Instance.GetPreviousHead ();
		Sprite rightHead     				    = 	SpriteHelper.Instance.GetNextHead ();


		SwipeForHeadChange.Instance.UpdateDresses( leftHead , rightHead ) ;


		string bodyName 						=  	Helper.selectedDoll.Substring(0,4);
		BodyRenderer.sprite 					= 	SpriteHelper.Instance.GetBody( bodyName );

		///////// SHOES//////////////


		Transform[] nextGameobj = SpriteHelper.Instance.GetInitialShoe( shoesSortingOrder );
		nextGameobj[1].SetParent( ShoeTransform );
		nextGameobj[1].localPosition = Vector3.zero;
		nextGameobj[0].gameObject.SetActive( false );
		nextGameobj[2].gameObject.SetActive( false );

		StartCoroutine (  SwipeForShoeChange.Instance.UpdateDresses( nextGameobj[0] , nextGameobj[2] ) );


		///////// NECKLACE//////////////

		nextGameobj = SpriteHelper.Instance.GetInitialNecklace( necklaceSortingOrder );
		nextGameobj[1].SetParent( NecklaceTransform );
		nextGameobj[1].localPosition = Vector3.zero;
		nextGameobj[0].gameObject.SetActive( false );
		nextGameobj[2].gameObject.SetActive( false );
		StartCoroutine ( SwipeForNecklaceChange.Instance.UpdateDresses( nextGameobj[0] , nextGameobj[2] ) );

		///////// ACCESSORIES //////////////

		nextGameobj = SpriteHelper.Instance.GetInitialAccessories( accessoriesSortingOrder );
		nextGameobj[1].SetParent( AccessoriesTransform );
		nextGameobj[1].localPosition = Vector3.zero;
		nextGameobj[0].gameObject.SetActive( false );
		nextGameobj[2].gameObject.SetActive( false );
		StartCoroutine ( SwipeForAccessoriesChange.Instance.UpdateDresses( nextGameobj[0] , nextGameobj[2] ) );


		//////// ALL BOTTOMS //////////////
		nextGameobj = SpriteHelper.Instance.GetInitialAllBottoms( bottomSortingOrder );
		nextGameobj[1].SetParent( AllBottomTransform );
		nextGameobj[1].localPosition = Vector3.zero;
		nextGameobj[0].gameObject.SetActive( false );
		nextGameobj[2].gameObject.SetActive( false );
		StartCoroutine ( SwipeForAllBottomsChange.Instance.UpdateDresses( nextGameobj[0] , nextGameobj[2] ) );

		///////// PANT BOTTOMS //////////////
		nextGameobj = SpriteHelper.Instance.GetInitialPantBottoms( bottomSortingOrder );
		nextGameobj[1].SetParent( PantBottomTransform );
		nextGameobj[1].localPosition = Vector3.zero;
		nextGameobj[0].gameObject.SetActive( false );
		nextGameobj[2].gameObject.SetActive( false );
		StartCoroutine ( SwipeForPantBottomsChange.Instance.UpdateDresses( nextGameobj[0] , nextGameobj[2] ) );



		//////// TOPS //////////////
		nextGameobj = SpriteHelper.Instance.GetInitialTop( topSortingOrder );
		nextGameobj[1].SetParent( TopTransform );
		nextGameobj[1].localPosition = Vector3.zero;
		nextGameobj[0].gameObject.SetActive( false );
		nextGameobj[2].gameObject.SetActive( false );
		StartCoroutine ( SwipeForTopChange.Instance.UpdateDresses( nextGameobj[0] , nextGameobj[2] ) );
		UpdateBottomTransform ( nextGameobj[1] );

		HeadRenderer.color						= 	col;
		BodyRenderer.color						= 	col;

		StartCoroutine ( BringDollToScene () );

		Helper.selectedDoll 					= 	string.Empty;

	}

	private IEnumerator BringDollToScene ()
	{
		float startTime      					= 	Time.time 	;
		float currentDelta   					= 	0f 			;
		float duration       					= 	0.25f 		;

		Color col                               =   Color.white ;
		col.a                                   =   0.00f       ;
		while ( currentDelta < 0.95f )
		{
			currentDelta                        =   ( Time.time - startTime ) / duration ;
			col.a                               =   currentDelta   ;
			HeadRenderer.color  				= 	col ;
			BodyRenderer.color  				= 	col ;
			yield return new WaitForEndOfFrame ();
		}


		col.a                                   =   1f ;
		HeadRenderer.color  				    = 	col ;
		BodyRenderer.color  				    = 	col ;
	}

	private IEnumerator FadeInSprite ( SpriteRenderer rend)
	{
		float startTime      					= 	Time.time 	;
		float duration       					= 	.15f 		;
		float currentDelta   					= 	0f 			;
		Color col                               =   Color.white ;

		while ( currentDelta < 0.95f )
		{
			currentDelta 						= 	( Time.time - startTime ) / duration ;
			col.a                               =   Mathf.Lerp ( 0.6f , 1f ,  currentDelta ) ;
			rend.color         					= 	col ;
			yield return null;
		}

		col.a                                   =   1f ;
		rend.color           					= 	col ;
	}

	private IEnumerator FadeInHeadAndBody ( SpriteRenderer head , SpriteRenderer body )
	{

		float startTime      					= 	Time.time 	;
		float duration       					= 	.15f 		;
		float currentDelta   					= 	0f 			;
		Color col                               =   Color.white ;

		while ( currentDelta < 0.95f )
		{
			currentDelta 						= 	( Time.time - startTime ) / duration ;
			col.a                               =   Mathf.Lerp ( 0.6f , 1f ,  currentDelta ) ;
			head.color         					= 	col ;
			body.color         					= 	col ;
			yield return null;
		}

		col.a                                   =   1f ;
		head.color           					= 	col ;
		body.color           					= 	col ;
	}

	public void ChangeHeadImage ( string name)
	{

		Color col 								= 	Color.white ;
		col.a                                   =   0.50f ;

		HeadRenderer.sprite           			= 	SpriteHelper.Instance.GetHead ( name );
		string bodyName                 		=  	name.Substring( 0 , 4 );
		BodyRenderer.sprite   					= 	SpriteHelper.Instance.GetBody ( bodyName );

		Sprite leftHead 						= 	SpriteHelper.Instance.GetPreviousHead ();
		Sprite rightHead 						= 	SpriteHelper.Instance.GetNextHead ();
		SwipeForHeadChange.Instance.UpdateDresses( leftHead , rightHead ) ;
		CloseColorPanel							= 	true ;

		StartCoroutine ( FadeInHeadAndBody ( HeadRenderer , BodyRenderer ) );
	}

	public void ChangeHeadImage ( string name , bool unUsed  )
	{
#if DEBUG_MODE
        Debug.Log("scroller name : " + name);
#endif
        HeadRenderer.sprite           			     = 	SpriteHelper.Instance.GetHead ( name , unUsed );
		string bodyName                 			 =  name.Substring( 0 , 4 );
		BodyRenderer.sprite   						 = 	SpriteHelper.Instance.GetBody ( bodyName );


		Sprite leftHead 							= 	SpriteHelper.Instance.GetPreviousHead ();
		Sprite rightHead 							= 	SpriteHelper.Instance.GetNextHead ();
		SwipeForHeadChange.Instance.UpdateDresses( leftHead , rightHead ) ;
		CloseColorPanel								= 	true ;

		StartCoroutine ( FadeInSprite ( HeadRenderer ) );
	}

	public void ChangeHeadColor ( )
	{
		HeadRenderer.sprite           				= 	SpriteHelper.Instance.GetNextColorHead ( HeadRenderer.sprite.name );
		CloseColorPanel							    = 	true ;
	}


	////////////// NECKLACE CHANGE STARTS ////////////////

	public void ChangeNecklaceDress( string name )
	{
		if ( !name.Equals( string.Empty ) )
		{
			Transform newDress					    = 	SpriteHelper.Instance.GetNecklace ( name , necklaceSortingOrder );

			if ( NecklaceTransform.childCount > 0 )
			{
				Destroy ( NecklaceTransform.GetChild (0).gameObject );
			}

			newDress.SetParent ( NecklaceTransform );
			newDress.gameObject.SetActive ( true );
			newDress.localPosition 					= 	Vector3.zero ;

			CurrentSelectedDress					= 	newDress ;
			CloseColorPanel							= 	true ;

		}
		else
		{
			if ( NecklaceTransform.childCount > 0 )
			{
				NecklaceTransform.GetChild (0).gameObject.SetActive ( false );
			}
		}
	}

	public void ChangeLeftNecklaceDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	NecklaceTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( NecklaceTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetPreviousNecklace( necklaceSortingOrder );

		nextGameobj.gameObject.SetActive( false );
		currentChild.gameObject.SetActive( false );
		StartCoroutine ( SwipeForNecklaceChange.Instance.UpdateDresses ( nextGameobj , currentChild ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void ChangeRightNecklaceDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	NecklaceTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( NecklaceTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetNextNecklace( necklaceSortingOrder );

		currentChild.gameObject.SetActive( false );
		nextGameobj.gameObject.SetActive( false );
		StartCoroutine ( SwipeForNecklaceChange.Instance.UpdateDresses ( currentChild , nextGameobj ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	////////////// NECKLACE CHANGE ENDS ////////////////


	////////////// TOP CHANGE STARTS ////////////////

	public IEnumerator ChangeTopDress ( string name )
	{
		if ( TopTransform.childCount > 0 )
		{
			for ( int i = ( TopTransform.childCount - 1 ) ; i >= 0 ; i-- )
			{
				Destroy ( TopTransform.GetChild ( i ).gameObject );
			}
		}
		yield return null;

		Transform currentDress                  	= 	SpriteHelper.Instance.GetTop ( name , topSortingOrder );

		currentDress.SetParent ( TopTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  =   Vector3.zero;

		UpdateBottomTransform ( currentDress );

		CurrentSelectedDress                     	=   currentDress;
		CloseColorPanel                          	=   true;
	}

	public void ChangeLeftTopDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	TopTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( TopTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition 					= 	Vector3.zero ;

		Transform nextGameobj 						= 	SpriteHelper.Instance.GetPreviousTop ( topSortingOrder );

		nextGameobj.gameObject.SetActive ( false );
		currentChild.gameObject.SetActive ( false );
		StartCoroutine ( SwipeForTopChange.Instance.UpdateDresses ( nextGameobj , currentChild ) );

		UpdateBottomTransform ( currentDress );
		CurrentSelectedDress 						=	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void ChangeRightTopDress ( Transform currentDress )
	{
		Transform currentChild                      = 	TopTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( TopTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;


		Transform nextGameobj                       =   SpriteHelper.Instance.GetNextTop( topSortingOrder );

		currentChild.gameObject.SetActive( false );
		nextGameobj.gameObject.SetActive( false );
		StartCoroutine ( SwipeForTopChange.Instance.UpdateDresses ( currentChild , nextGameobj ) );

		UpdateBottomTransform ( currentDress );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	////////////// TOP CHANGE ENDS ////////////////

	////////////// SHOE CHANGE STARTS ////////////////


	public void ChanngeShoeDress ( string name )
	{
		Transform newDress 							= 	SpriteHelper.Instance.GetShoes ( name , shoesSortingOrder );

		if ( ShoeTransform.childCount > 0 )
		{
			Destroy ( ShoeTransform.GetChild(0).gameObject );
		}
		newDress.SetParent ( ShoeTransform );
		newDress.gameObject.SetActive ( true );
		newDress.localPosition                      =   Vector3.zero;

		CurrentSelectedDress                     	=   newDress;

		CloseColorPanel                          	=   true;
	}

	public void ChangeLeftShoeDress( Transform currentDress)
	{
		Transform currentChild                  	= 	ShoeTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( ShoeTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetPreviousShoes( shoesSortingOrder );

		nextGameobj.gameObject.SetActive( false );
		currentChild.gameObject.SetActive( false );
		StartCoroutine ( SwipeForShoeChange.Instance.UpdateDresses ( nextGameobj , currentChild ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void ChangeRightShoeDress( Transform currentDress)
	{
		Transform currentChild                  	= 	ShoeTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( ShoeTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetNextShoes( shoesSortingOrder );

		currentChild.gameObject.SetActive( false );
		nextGameobj.gameObject.SetActive( false );
		StartCoroutine ( SwipeForShoeChange.Instance.UpdateDresses ( currentChild , nextGameobj ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	////////////// SHOE CHANGE ENDS ////////////////

	////////////// ACCESSORIES CHANGE STARTS ////////////////

	public void ChangeAccessoriesDress ( string name )
	{
		if ( !name.Equals( string.Empty ) )
		{
			Transform newDress						    = 	SpriteHelper.Instance.GetAccessories ( name , accessoriesSortingOrder ) ;

			if ( AccessoriesTransform.childCount > 0 )
			{
				Destroy ( AccessoriesTransform.GetChild (0).gameObject );
			}

			newDress.SetParent ( AccessoriesTransform );
			newDress.gameObject.SetActive ( true );
			newDress.localPosition 					= 	Vector3.zero ;

			CurrentSelectedDress					= 	newDress ;
			CloseColorPanel							= 	true ;
		}
		else
		{
			if ( AccessoriesTransform.childCount > 0 )
			{
				AccessoriesTransform.GetChild (0).gameObject.SetActive ( false );
			}
		}
	}

	public void ChangeLeftAccessoriesDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	AccessoriesTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( AccessoriesTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetPreviousAccessories( accessoriesSortingOrder );

		nextGameobj.gameObject.SetActive( false );
		currentChild.gameObject.SetActive( false );
		StartCoroutine ( SwipeForAccessoriesChange.Instance.UpdateDresses ( nextGameobj , currentChild ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void ChangeRightAccessoriesDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	AccessoriesTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( AccessoriesTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetNextAccessories( accessoriesSortingOrder );

		currentChild.gameObject.SetActive( false );
		nextGameobj.gameObject.SetActive( false );
		StartCoroutine ( SwipeForAccessoriesChange.Instance.UpdateDresses ( currentChild , nextGameobj ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	////////////// ACCESSORIES CHANGE ENDS ////////////////

	private void UpdateBottomTransform  ( Transform currentTop )
	{

		Transform child                             =   currentTop.GetChild (0);
		string name         				        = 	child.GetComponent<SpriteRenderer>().sprite.name;

		string isCompoundDress                      =   name.Substring( 5 , 1);
		if (  isCompoundDress.Equals( "Z" ) || isCompoundDress.Equals( "8" ))
		{
			AllBottomTransform.gameObject.SetActive ( false );
			PantBottomTransform.gameObject.SetActive( false );
			AllBottomSwiper.gameObject.SetActive    ( false );
			PantBottomSwiper.gameObject.SetActive   ( false );
		}

		else
		if (  isCompoundDress.Equals( "X" ) || isCompoundDress.Equals( "4" ) )
		{
			string t1                               =   name.Substring( 7 , 1);
			if ( t1.Equals( "P" ) )
			{
				AllBottomTransform.gameObject.SetActive ( false );
				AllBottomSwiper.gameObject.SetActive    ( false );
				PantBottomTransform.gameObject.SetActive( true  );
				PantBottomSwiper.gameObject.SetActive   ( true  );
			}
			else
			{
				AllBottomTransform.gameObject.SetActive ( true );
				AllBottomSwiper.gameObject.SetActive    ( true );
				PantBottomTransform.gameObject.SetActive( false  );
				PantBottomSwiper.gameObject.SetActive   ( false  );
			}
		}
		else
		if (  isCompoundDress.Equals( "Y" ) || isCompoundDress.Equals( "6" ) )
		{
			AllBottomTransform.gameObject.SetActive ( false );
			AllBottomSwiper.gameObject.SetActive    ( false );
			PantBottomTransform.gameObject.SetActive( true  );
			PantBottomSwiper.gameObject.SetActive   ( true  );
		}
	}

	public void  ChangeBottomDress( string name ) {
#if DEBUG_MODE
		Debug.Log("selected name : " + name);
#endif		
		if ( PantBottomTransform.gameObject.activeInHierarchy )
		{
			if ( name.Contains("P") )
			{
				Transform newDress 						=	SpriteHelper.Instance.GetPantBottom ( name , bottomSortingOrder );

                if (newDress != null)
                {
                    if (PantBottomTransform.childCount > 0)
                    {
                        Destroy(PantBottomTransform.GetChild(0).gameObject);
                    }

                    newDress.SetParent(PantBottomTransform);
                    newDress.gameObject.SetActive(true);
                    newDress.localPosition = Vector3.zero;

                    CurrentSelectedDress = newDress;

                    CloseColorPanel = true;
                }
                else
                {
#if DEBUG_MODE
                    Debug.Log("current dress is null");
#endif
                }
			}
			else
			{
#if DEBUG_MODE
                Debug.Log("name does not contain P " + name);
#endif
			}
		}
		else
		{
			Transform newDress 						=	SpriteHelper.Instance.GetAllBottom ( name , bottomSortingOrder );
            if (newDress != null)
            {
                if (AllBottomTransform.childCount > 0)
                {
                    Destroy(AllBottomTransform.GetChild(0).gameObject);
                }
                newDress.SetParent(AllBottomTransform);
                newDress.gameObject.SetActive(true);
                newDress.localPosition = Vector3.zero;


                CurrentSelectedDress = newDress;

                CloseColorPanel = true;
            }
		}
	}

	public void ChangeLeftAllBottomDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	AllBottomTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( AllBottomTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetPreviousAllBottom( bottomSortingOrder );

		nextGameobj.gameObject.SetActive ( false );
		currentChild.gameObject.SetActive ( false );
		StartCoroutine ( SwipeForAllBottomsChange.Instance.UpdateDresses ( nextGameobj , currentChild ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void ChangeRightAllBottomDress ( Transform currentDress )
	{

		Transform currentChild                  	= 	AllBottomTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( AllBottomTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;


		Transform nextGameobj 						= 	SpriteHelper.Instance.GetNextAllBottom ( bottomSortingOrder );

		currentChild.gameObject.SetActive ( false );
		nextGameobj.gameObject.SetActive ( false );
		StartCoroutine ( SwipeForAllBottomsChange.Instance.UpdateDresses ( currentChild , nextGameobj ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void ChangeLeftPantBottomDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	PantBottomTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild ;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( PantBottomTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetPreviousPantBottom( bottomSortingOrder );

		nextGameobj.gameObject.SetActive ( false );

		currentChild.gameObject.SetActive ( false );
		StartCoroutine ( SwipeForPantBottomsChange.Instance.UpdateDresses ( nextGameobj , currentChild ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void ChangeRightPantBottomDress ( Transform currentDress )
	{
		Transform currentChild                  	= 	PantBottomTransform.GetChild(0);
		currentChild.SetParent ( null );

		CurrentSelectedDress 					    = 	currentChild;

		SetMaterialColor ( Color.white );

		currentDress.SetParent ( PantBottomTransform );
		currentDress.gameObject.SetActive ( true );
		currentDress.localPosition                  = 	Vector3.zero ;

		Transform     nextGameobj                   =     SpriteHelper.Instance.GetNextPantBottom( bottomSortingOrder );

		currentChild.gameObject.SetActive ( false );
		nextGameobj.gameObject.SetActive ( false );
		StartCoroutine ( SwipeForPantBottomsChange.Instance.UpdateDresses ( currentChild , nextGameobj ) );
		CurrentSelectedDress 						= 	currentDress ;
		CloseColorPanel								= 	true ;
	}

	public void SetMaterialColor ( Color col )
	{
		for ( int i = 0 ; i < CurrentSelectedDress.childCount ; i++ )
		{
			SpriteRenderer rend 					= 	CurrentSelectedDress.GetChild ( i ). GetComponent<SpriteRenderer> ();
			rend.material.color = col ;
		}

	}
}


// Description:  Disables the Graphics input
public class GraphicIgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
{
    public bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera)
    {
        return false;
    }

}
