/*
 * Signs a player in to brainCloud with a user ID and password from a plyBlox action block. Created
 * initializes the client if needed. Run rejects an empty ID or password locally with reason code 0
 * and otherwise sends the request. The ID is stored so that the later OnSuccess callback can hand
 * it to LoadSave.OnAuthenticated before raising the success event.
 */
using UnityEngine;
using brimeNix;
using BrainCloud;
using System.Collections.Generic;
using LitJson;
using LoadSaveBlox_BrainCloud;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlock("BrainCloud",	"Authentication Service",	"Authenticate Universal", BlockType.Action , Order=1,  ShowName= "Authenticate",Description="Authenticate the user using a userid and password (without any validation on the userid).Similar to AuthenticateEmailPassword - except that that method has additional features toallow for e-mail validation, password resets, etc.\n\nNote: Error reasonCode 0 = empty email or password.")]
	public class AuthenticateUniversal : plyBlock
	{
		[plyBlockField("with user ID",SubName = "User ID - String", ShowName = true, ShowValue = true, EmptyValueName ="null", DefaultObject = typeof(String_Value), Description = "The ID of the user.")]
		public String_Value user;
		[plyBlockField("and password",SubName = "Password - String", ShowName = true, ShowValue = true, EmptyValueName ="null", DefaultObject = typeof(String_Value), Description = "The password of the user.")]
		public String_Value pass;
		[plyBlockField("force create", SubName="Create - Boolean", ShowName = true, ShowValue = true, EmptyValueName = "False", DefaultObject = typeof(Bool_Value), Description = "Should a new profile be created for this user if the account does not exist?.")]
		public Bool_Value create;

		/// <summary>
		/// Holds the user ID read in Run so that the asynchronous OnSuccess callback can still use
		/// it.
		/// </summary>
		private string u;
		public override void Created ()
		{
			if(!BrainCloudWrapper.GetBC().IsInitialized()){BrainCloudWrapper.Initialize();}
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if(!BrainCloudWrapper.GetBC().IsAuthenticated()){
				u = user.RunAndGetString();
				string p = pass.RunAndGetString();
				// Only emptiness is checked; an ID such as "x" with password "y" goes straight to
				// the service.
				if(u.Length == 0 || p.Length == 0){
					Dictionary<string, string> error = new Dictionary<string, string> ();
					error.Add("status_message", "Username/Password can't be empty");
					OnFailure(0, 0, JsonMapper.ToJson(error), null);
					return BlockReturn.Error;
				}
				// The create flag is read here on each run, so a value that changes between runs
				// is respected.
				BrainCloudWrapper.GetBC().AuthenticationService.AuthenticateUniversal(u, p, create.RunAndGetBool(), OnSuccess, OnFailure, null);
			}
			else{
				Log(LogType.Error, "You are already authenticated with BrainCloud");
			}
			// OK means only that the request was sent, or skipped because the player is already
			// signed in; it does not mean sign-in succeeded.
			return BlockReturn.OK;
		}
		private void OnSuccess(string response, object cbObject)
		{
			// LoadSave receives the ID before the success event fires, so event handlers run after
			// the save/load state is set up.
			LoadSave.OnAuthenticated(u, response, cbObject);
			EventHandler.AuthSuccess(response, cbObject);
		}
		private void OnFailure (int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.AuthError(status, reasonCode, response, cbObject);

		}
	}
}
