/*
 * Singleton scene controller that holds the slot, circle, recipe and symbol log state which the
 * Rune Arena blocks call into. At Start it hides the circles, mirrors the slots into a plyBlox
 * "Slots" list, shuffles the slot order, builds the recipes and measures the log layout from a
 * reference symbol. Each turn, ApplyCurrentChoices reads the blox "Players" list, orders the
 * selections by slot, logs them, maps the combination through the shuffled recipe order to a
 * spell, and queues each effect's skill. Between turns and matches, blocks call ResetMe,
 * ResetCircles, NextSlotavailable and the symbol log methods.
 */
using System;
using System.Collections.Generic;
using brimeNix;
using plyGame;
using PhotonBlox;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace RuneArena
{
	/// <summary>
	/// Effects are applied in list order, and their indices refer to positions in slots.
	/// </summary>
	[Serializable]
	public class Spell
	{
		public GameObject Icon;
		public List<Effect> Effects;
	}

	[Serializable]
	public class Effect
	{
		/// <summary>
		/// The slot at SourceIndex must hold a child with an Actor. The target slot may be empty.
		/// </summary>
		public int SourceIndex;
		public int TargetIndex;
		/// <summary>
		/// Skill name passed to PhotonCharacter.GetSkill to choose the skill that is queued on the
		/// source actor.
		/// </summary>
		public string Action = "Attack";
	}

	public class Recipe
	{
		public List<int> Symbols;
	}

	public class GameManager : MonoBehaviour 
	{
		/// <summary>
		/// Assigned in Awake, so blocks that use it must run after this object has awakened.
		/// </summary>
		public static GameManager Instance { get; private set; }
		
		public List<GameObject> slots;
		public List<GameObject> circles;

		/// <summary>
		/// Position in availableSlots of the next slot to hand out. It wraps back to 0.
		/// </summary>
		private int currentSlotAvailableindex;
		
		private plyBlox blox;
		public List<Transform> ActionPositions;
		public List<Sprite> SymbolsSprites;
		public LogSymbol SymbolsLogPrefab;
		public LogSymbol SymbolsLogRef;
		public Vector2 LogSymbolSeparation;
		public int SymbolLogMaxLines;

		private List<int> availableSlots = new List<int>();

		/// <summary>
		/// Returns the current entry and advances, wrapping after the last one. With slots shuffled
		/// to [2,0,1], successive reads give 2, 0, 1, 2. ResetAvailableSlots must have filled the
		/// list first.
		/// </summary>
		public int NextSlotavailable
		{
			get
			{
				var index= availableSlots[currentSlotAvailableindex]; 
				currentSlotAvailableindex ++;

				if(currentSlotAvailableindex >= availableSlots.Count)
				{
					currentSlotAvailableindex = 0;
				}
				
				return index;
			}
		}
		
		//turn based game data:
		[SerializeField]
		public List<Spell> _spells;
		/// <summary>
		/// Recipes keep their creation order. _shuffledRecipesIndexes is a permutation of their
		/// indices that GetSpell uses to turn a recipe index into a spell index.
		/// </summary>
		private List<Recipe> _recipes;
		private List<int> _shuffledRecipesIndexes;

		/// <summary>
		/// Slot-ordered selections of every turn, appended by ApplyCurrentChoices.
		/// </summary>
		public List<int[]> choicesLog = new List<int[]>();
		//symbol log logic:
		private int _currentSymbolLogLineIndex = -1;

		private Vector2 _symbolBasePos;
		private Vector2 _symbolStep;
		private Transform _symbolsParent;
		private List<LogSymbol> _allSymbols = new List<LogSymbol>();
		
		void Awake()
		{
			Instance = this;
		}

		public void ResetAvailableSlots()
		{
			availableSlots.Clear();

			for (var i = 0; i < slots.Count; i++)
			{
				availableSlots.Add(i);
			}
			
			availableSlots.Shuffle();

			currentSlotAvailableindex = 0;
		}

		public void ResetMe()
		{
			ResetAvailableSlots();
			
			choicesLog.Clear();
			RandomizeRecipes();
			ResetCircles();
		}
		
		public plyBlox Blox
		{
			get
			{
				if(blox == null)
					blox = GetComponent<plyBlox>();
				
				return blox;
			}
		}

		void SetTarget(GameObject obj)
		{
			blox.SetLocalVarValue("Target1", obj);  
		}
		
		/// <summary>
		/// Uses the blox field, which is filled when Start first reads the Blox property. Each
		/// player object's parent is its slot, and the selections are stored in slot order.
		/// The same array serves as the spell key and the log entry. Clearing "Players" afterwards
		/// lets the next turn start from an empty list.
		/// </summary>
		public void ApplyCurrentChoices()
		{
			var choices = blox.GetList("Players");
			var array   = new int[choices.Count];
			var bySlot  = new SortedList<int, int>();

			foreach (Dictionary<string, object> dic in choices)
			{                
				var currentSelection = (int)dic["Selection"];
				var player           = (GameObject)dic["Player"];
				var slot             = FindSlot(player.transform.parent.gameObject);
				
				bySlot[slot] = currentSelection; 
			}

			// The selections go in slot order, so players in slots 1 and 2 fill indices 0 and 1.
			bySlot.Values.CopyTo(array, 0);

			var spell = GetSpell(array);
			choicesLog.Add(array);
 
			ApplySpell(spell);
 
			blox.ClearList("Players");
		}

      
		/// <summary>
		/// For each effect, the character in the source slot is aimed at the target slot's
		/// character when that slot is occupied. The character is then told not to move, and its
		/// queued skill is replaced with the skill named by Action.
		/// </summary>
		void ApplySpell(Spell spell)
		{
		 	foreach (var effect in spell.Effects)
			{
				Actor sourceActor = slots[effect.SourceIndex].transform.GetChild(0).GetComponent<Actor>();
				Debug.Log("effect.TargetIndex "+effect.TargetIndex+" / "+slots.Count); 

				Debug.Log("effect.TargetIndex 22 "+slots[effect.TargetIndex].transform.childCount); 
				Debug.Log("effect.TargetIndex actor "+sourceActor); 
				
				if(slots[effect.TargetIndex].transform.childCount > 0)
				{
					sourceActor.GetComponent<CharacterControllerBase>().SelectTarget(
						slots[effect.TargetIndex].transform.GetChild(0).gameObject
					);
				}
				
				var photonCharacter = sourceActor.GetComponent<PhotonCharacter>();
				sourceActor.GetComponent<CharacterControllerBase>().hint_DoNotMove = true;
				sourceActor.ClearQueuedSkill();
				sourceActor.QueueSkillForExecution(photonCharacter.GetSkill(effect.Action), true);		
				
				
				Debug.Log("effect.Action "+effect.Action+" / "+sourceActor+" / "+photonCharacter.GetSkill(effect.Action));
			}
		}

		/// <summary>
		/// Returns the index of obj in slots. When obj is absent it logs an error and returns 0, so
		/// an unknown parent counts as slot 0.
		/// </summary>
		int FindSlot(GameObject obj)
		{
			for (var i = 0; i < slots.Count; i++)
			{
				if (slots[i] == obj)
				{
					return i;
				}
			}
			
			Debug.LogError("Not found!");

			return 0;
		}

		/// <summary>
		/// Circles are stored two per slot, so choice must be 0 or 1. For example, slot 2 with
		/// choice 0 lights circles[4].
		/// </summary>
		public void ApplyCurrentChoiceCircle(int slot, int choice)
		{
			circles[slot*2+choice].SetActive(true);
		}
		
		public void ResetCircles()
		{
			foreach (var circle in circles)
			{
				circle.SetActive(false);
			}
		}
		
		/// <summary>
		/// The order matters: the blox "Slots" list gives blocks the same slot objects, the recipes
		/// must exist before RandomizeRecipes or GetSpell runs, and the reference symbol is
		/// measured before its LogSymbol component is destroyed. Its GameObject and Image remain.
		/// </summary>
		void Start()
		{
			ResetCircles();
			
			Blox.CreateList("Slots");
			var tempList = new List<object>();
			slots.ForEach(X=>tempList.Add(X));
			Blox.CopyFromList(tempList,"Slots");
			
			ResetAvailableSlots();
			
			//recipes:
			createBaseRecipes(); 
 
			//symbol log:
			_symbolBasePos = SymbolsLogRef.ImageRef.rectTransform.anchoredPosition; 
			_symbolsParent = SymbolsLogRef.ImageRef.rectTransform.parent;
			float imageSize = SymbolsLogRef.ImageRef.rectTransform.rect.width;
			// Half the image width is added to each separation. A 40-wide image with separation
			// (10,5) gives a step of (30,25).
			_symbolStep = new Vector2(LogSymbolSeparation.x + imageSize/2, LogSymbolSeparation.y + imageSize/2);
			Destroy(SymbolsLogRef);

			AudioController.SetCategoryVolume("Music",  Singleton<GameConfig>.Instance.MusicVolumeRatio);
			AudioController.SetCategoryVolume("SFX",  Singleton<GameConfig>.Instance.SfxVolumeRatio);
			AudioController.SetCategoryVolume("Voices",  Singleton<GameConfig>.Instance.SpeechVolumeRatio);

		}

		void Update() 
		{
			// The symbol log shortcuts are for testing in the editor, not for a match.
			if (Application.isEditor)
			{
				symbolsLogTest();
			}
		}

		/// <summary>
		/// Draws the symbols as a new log row, finds the recipe they match, and uses that recipe's
		/// position in the shuffled list as the spell index. If (1,1,0) is recipe 1 and the
		/// shuffled list is [3,1,…], position 1 selects _spells[1]. _spells needs at least as many
		/// entries as there are recipes.
		/// </summary>
		public Spell GetSpell(params int[] symbols)
		{ 
			//test log
			addSymbolLog(symbols);

			int index = _shuffledRecipesIndexes.IndexOf(getSpellIndex(symbols));
			
			
			var str = string.Empty;

			foreach (var i in symbols)
			{
				str += i + ",";
			} 
			
		
			return _spells[index];
		}

		/// <summary>
		/// Changes which spell each combination produces for the rest of the match. The recipes
		/// themselves keep their order.
		/// </summary>
		public void RandomizeRecipes()
		{
			_shuffledRecipesIndexes.Shuffle();
		}

		/// <summary>
		/// The symbol is removed from tracking first, so resetSymbolLog no longer reaches it. The
		/// symbol destroys itself once its fade ends.
		/// </summary>
		public void DestroySymbol(LogSymbol symbol)
		{
			_allSymbols.Remove(symbol);
			symbol.Fade();
		}
   
		/// <summary>
		/// Keyboard shortcuts checked every frame in the editor: H clears the log, and J, K and L add
		/// fixed rows.
		/// </summary>
		void symbolsLogTest()
		{
			if (Input.GetKeyDown(KeyCode.H))
			{ 
				resetSymbolLog();
			}
			else if (Input.GetKeyDown(KeyCode.J))
			{ 
				addSymbolLog(0, 1, 0);
			}
			else if (Input.GetKeyDown(KeyCode.K))
			{
				addSymbolLog(1, 1, 1);
			}
			else if (Input.GetKeyDown(KeyCode.L))
			{
				addSymbolLog(0, 0, 1);
			}  
		}
  
		/// <summary>
		/// Compares recipe and combination symbol by symbol up to the shorter length and returns
		/// the first recipe that matches. For example, (0,1,1) fails on recipes 0 to 4 and matches
		/// recipe 5. An empty combination makes the loop run zero times, so it returns -1.
		/// </summary>
		int getSpellIndex(params int[] symbols)
		{
			for (int recipesCount = _recipes.Count, recipesIterator = 0; recipesIterator < recipesCount; recipesIterator++)
			{
				var recipeSymbols = _recipes[recipesIterator].Symbols;
				for (int i = 0, minLength = Mathf.Min(recipeSymbols.Count-1, symbols.Length-1); i <= minLength; i++)
				{ 
					if (recipeSymbols[i] != symbols[i])
					{
						break;
					}
					else if (i == minLength)
					{
						//found!
						return recipesIterator;
					}
				}
			}

			//not found or some problem occured
			return -1;
		}
		
		/// <summary>
		/// The eight recipes cover every three-symbol combination of 0 and 1 exactly once. The
		/// index list starts as 0 to 7 in creation order.
		/// </summary>
		void createBaseRecipes()
		{
			_recipes = new List<Recipe>();
			_shuffledRecipesIndexes = new List<int>();

			addRecipe(1, 1, 1);
			addRecipe(1, 1, 0);
			addRecipe(1, 0, 0);
			addRecipe(0, 0, 0);
			addRecipe(0, 0, 1);
			addRecipe(0, 1, 1);
			addRecipe(1, 0, 1);
			addRecipe(0, 1, 0); 
		}

		/// <summary>
		/// Adds the recipe's own index to the shuffle list as well, which keeps both lists the same
		/// length.
		/// </summary>
		void addRecipe(params int[] symbols)
		{
			_shuffledRecipesIndexes.Add(_shuffledRecipesIndexes.Count);
			
            var r = new Recipe();
			r.Symbols = new List<int>(symbols);
			_recipes.Add(r);
		}

		void addSymbolLog(params int[] symbols)
		{
			//if limit reached
			bool mustFade = false;
			_currentSymbolLogLineIndex ++;
			int currentLineIndex = _currentSymbolLogLineIndex;
			if (_currentSymbolLogLineIndex > SymbolLogMaxLines)
			{ 
				currentLineIndex = SymbolLogMaxLines; 
				mustFade = true;
			}
			
			float posY = _symbolBasePos.y - currentLineIndex * _symbolStep.y;
			for (int symbolsCount = symbols.Length, i = 0; i < symbolsCount; i++)
			{
				createSymbol(i, posY, SymbolsSprites[symbols[i]]);
			}

			if (mustFade)
			{
				var symbolsToDestroy = new List<LogSymbol>();

				//slide up
				foreach (var symbol in _allSymbols)
				{
					if (symbol.LineIndex <= _currentSymbolLogLineIndex-SymbolLogMaxLines)
					{
						symbolsToDestroy.Add(symbol);
						continue;
					}
					symbol.SlideUp(_symbolStep.y);
				}

				//destroy
				foreach (var symbol in symbolsToDestroy)
				{
					DestroySymbol(symbol);
				}
 			}

		}

		public void resetSymbolLog()
		{
			_currentSymbolLogLineIndex = -1;
			var symbolsCopy = new List<LogSymbol>();
			foreach (var symbol in _allSymbols)
			{
				symbolsCopy.Add(symbol);
			}

			foreach (var symbol in symbolsCopy)
			{
				Destroy(symbol.gameObject);
			}
			
			_allSymbols.Clear();
		}

		/// <summary>
		/// The x position is the reference x plus the column index times the horizontal step.
		/// SetParent with false keeps the anchoredPosition that was just set.
		/// </summary>
		void createSymbol(int horizontalIndex, float posY, Sprite sprite)
		{
			LogSymbol symbol = Instantiate(SymbolsLogPrefab); 
			symbol.LineIndex = _currentSymbolLogLineIndex;
			symbol.ImageRef.rectTransform.anchoredPosition = new Vector2(_symbolBasePos.x + horizontalIndex*_symbolStep.x, posY);
			symbol.ImageRef.rectTransform.SetParent(_symbolsParent, false);
			symbol.ImageRef.sprite = sprite;
			_allSymbols.Add(symbol);
		}

	}
}
