/*
 * Tracks every Tile in static sets and finds a tile by its position, either on the x-z plane when
 * the TileManager uses that plane or on x-y otherwise. Awake and OnDestroy keep the tiles set up
 * to date, while OnEnable and OnDisable do the same for activesTiles. BakeAdjacentTiles fills a
 * per-side neighbour array by position lookup, and TryGetTileDir then reads that array by index,
 * so it returns false until baking has run. Highlight tints the sprite and raises OnHighlight.
 */
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

namespace SylaLio {
	public class Tile : MonoBehaviour{
		public static HashSet<Tile> tiles=new HashSet<Tile>();		//Each Tile can be called from everywhere
		public static HashSet<Tile> activesTiles=new HashSet<Tile>();	// Active
		private Tile[] adjacents;		//Adjacent tiles
		
		/// <summary>
		/// Walks a HashSet, so when several tiles match, which one is returned is not fixed. The
		/// first tile that matches ends the search: if it is used and nullIfUsed is set, null is
		/// returned without checking any other tile.
		/// </summary>
		public static Tile GetTileAt(Vector3 pos, bool nullIfUsed = true, bool activeOnly=true){
			if(TileManager.IsInitialized && TileManager.Instance.plane==AxisPlane.xz){
				foreach(Tile t in activeOnly? activesTiles : tiles){			//for each one
					if(Vector.LesserThan(Vector.xz(t.transform.position)-Vector.xz(pos),0.5f)){		// if the distance between the enumerated tile pos X-Z - the mover pos X-Z  is lesser than 0.5f(meaning they're over)
						if(nullIfUsed && TileMover.IsUsed(t)) {return null;}					//A used tile gives null when asked
						return t;
					}
				}
			}else{
				foreach(Tile t in activeOnly? activesTiles : tiles){
					if(Vector.LesserThan(((Vector2) t.transform.position) - ((Vector2)pos), 0.5f)){
						if(nullIfUsed && TileMover.IsUsed(t)) {return null;}
						return t;
					}
				}
			}
			return null;
		}
		
		public static Tile GetTileAt(Vector3 pos, out TileMover mover, bool nullIfUsed = true, bool activeOnly=true){
			if(TileManager.IsInitialized && TileManager.Instance.plane==AxisPlane.xz){
				foreach(Tile t in activeOnly? activesTiles : tiles){
					if(Vector.LesserThan(Vector.xz(t.transform.position)-Vector.xz(pos),0.5f)){
						// The single & evaluates IsUsed even when nullIfUsed is false, so mover is
						// always assigned whenever a tile matches.
						if(TileMover.IsUsed(t,out mover) & nullIfUsed) {return null;}
						return t;
					}
				}
			}else{
				foreach(Tile t in activeOnly? activesTiles : tiles){
					if(Vector.LesserThan(((Vector2) t.transform.position) - ((Vector2)pos), 0.5f)){
						if(TileMover.IsUsed(t,out mover) & nullIfUsed) {return null;}
						return t;
					}
				}
			}mover=null;
			return null;
		}

		public Vector3 position{
			get{
				return transform.position;
			}
		}
		
		protected virtual void Awake(){
			tiles.Add(this);
			// The name takes only x and y, even when tiles are laid out on the x-z plane.
			name="Tile " + ((Vector2)transform.position).ToString();	//uses "Tile" + position as tile name
			sr=GetComponent<SpriteRenderer>();
		}
		
		private void Start(){
			// Starts every tile in its faint unhighlighted colour and fires OnHighlight(false)
			// once.
			Highlight(false);
		}
		
		private void Delight(){
			Highlight(false);
		}
		
		
		protected virtual void OnDestroy(){
			tiles.Remove(this);
		}
		
		protected virtual void OnEnable(){
			activesTiles.Add(this);
		}
		
		protected virtual void OnDisable(){
			activesTiles.Remove(this);
		}
		
		/// <summary>
		/// angle is an index into adjacents (0 to tileSides-1), not degrees. Any other value
		/// throws. t is still set when the result is false, so callers must check the return value.
		/// </summary>
		public bool TryGetTileDir(int angle, out Tile t, bool checkUsed=false, bool checkStored=false){
			if(adjacents==null || adjacents.Length==0){
				t=null;
				return false;
			}
			t=adjacents[angle];
			if(t && t.enabled){
				if(!checkUsed || !TileMover.IsUsed(t)){
					if(!checkStored || !TileMover.IsStored(t)){							// If dir isn't used
						return t.gameObject.activeSelf || TileManager.Instance.useDisabledTileObjects;
					}
				}
			}
			return false;
		}
		
		public bool TryGetTileDir(int angle, out Tile t, out TileMover mover, bool checkStored=false){
			if(adjacents==null || adjacents.Length==0){
				t=null;
				mover=null;
				return false;
			}
			t=adjacents[angle];
			// mover comes from IsUsed. When checkStored is true and the tile is not used, IsStored
			// overwrites it.
			var used=TileMover.IsUsed(t,out mover);
			if(t && t.enabled && !used){
				if(!checkStored || !TileMover.IsStored(t,out mover)){							// If dir isn't used
					return t.gameObject.activeSelf || TileManager.Instance.useDisabledTileObjects;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Needs every tile to exist and the TileManager to be initialized, otherwise it does
		/// nothing. Run it again if tiles move.
		/// </summary>
		[PlayButton] public void BakeAdjacentTiles(){
			if(!TileManager.IsInitialized){return;}
			adjacents=new Tile[TileManager.Instance.tileSides];	//One adjacent tile per side
			for(int i=0; i<adjacents.Length; i++){					//for each 
				// Slot i faces i/tileSides*360 degrees, so with 4 sides the slots face 0, 90, 180
				// and 270. Used and inactive tiles are included here because those checks happen
				// at query time.
				adjacents[i]=GetTileAt(transform.position + WayExtension.WayDir((float)i/adjacents.Length*360), false, false);
			}
		}

		[Button(false)]
		public void Highlight(bool b, bool isImpact=false){
			if(sr){
				// Red marks an impact. Off gives near-transparent black with alpha 0.1.
				sr.color=b? (isImpact?Color.red : highlightColor) : new Color(0,0,0,0.1f);
			}
			OnHighlight.Invoke(b);
		}
		
		private Color highlightColor{			//Color component of highlight
			get{
				// The colour is opaque when there is no current player and half transparent
				// otherwise.
				if(Player.currentPlayer==null){
				return new Color(0,0.5f, 1);
			}else{
				return new Color(0,0.5f, 1){a=0.5f};
				}
			}
		}
		
		private SpriteRenderer sr;		//Sprite Renderer component ref

		public UnityEvent<bool> OnHighlight;		//Unity Event refers to events given as a bool
	}
}
