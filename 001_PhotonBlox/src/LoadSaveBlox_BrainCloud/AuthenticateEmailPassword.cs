/*
 * Signs a player in to brainCloud with an e-mail and password from a plyBlox action block. Created
 * makes sure the client is initialized. Run reads the block's fields and rejects empty input
 * (reason 0) or input without an @ (reason 1) by calling OnFailure itself; otherwise it starts the
 * asynchronous request. The e-mail is kept in a field so that OnSuccess, which the service calls
 * later, can pass it to LoadSave.OnAuthenticated before raising the success event.
 */
using UnityEngine;
using brimeNix;
using BrainCloud;
using System.Collections.Generic;
using LitJson;
using LoadSaveBlox_BrainCloud;

namespace LoadSaveBlox_BrainCloud
{
	[plyBlock("BrainCloud", "Authentication Service", "Authenticate Email Password", BlockType.Action , Order=1, ShowName= "Authenticate", Description="Authenticate the user with a custom Email and Password.  Note that the client appis responsible for collecting (and storing) the e-mail and potentially password (for convenience) in the client data.  For the greatest security,force the user to re-enter their password at each login. (Or at least give them that option).\n\nNote: Error reasonCode 0 = empty email or password.\nError reasonCode 1 = invalid email address.")]
	public class AuthenticateEmailPassword : plyBlock
	{
		[plyBlockField("with email",SubName = "Email - String", ShowName = true, ShowValue = true, EmptyValueName ="null", DefaultObject = typeof(String_Value), Description = "The e-mail address of the user.")]
		public String_Value email;
		[plyBlockField("and password",SubName = "Password - String", ShowName = true, ShowValue = true, EmptyValueName ="null", DefaultObject = typeof(String_Value), Description = "The password of the user.")]
		public String_Value pass;
		[plyBlockField("force create", SubName="Create - Boolean", ShowName = true, ShowValue = true, EmptyValueName = "False", DefaultObject = typeof(Bool_Value), Description = "Should a new profile be created for this user if the account does not exist?.")]
		public Bool_Value create;

		/// <summary>
		/// Holds the e-mail read in Run, because OnSuccess runs only after the request returns and
		/// has no other way to get it.
		/// </summary>
		private string user;
		public override void Created ()
		{
			// Initializes the client only when it is not already initialized, so that Run can
			// query it and use its services.
			if(!BrainCloudWrapper.GetBC().IsInitialized()){BrainCloudWrapper.Initialize();}
			blockIsValid = true;
		}
		
		public override BlockReturn Run (BlockReturn param)
		{
			if(!BrainCloudWrapper.GetBC().IsAuthenticated()){
				user = email.RunAndGetString();
				string p = pass.RunAndGetString();
				// Local failures go through the same OnFailure path as server errors, with status
				// 0 and a JSON status_message.
				if(user.Length == 0 || p.Length == 0){
					Dictionary<string, string> error = new Dictionary<string, string> ();
					error.Add("status_message", "Email/Password can't be empty");
					OnFailure(0, 0, JsonMapper.ToJson(error), null);
					return BlockReturn.Error;
				}
				else if(!user.Contains("@")){
					Dictionary<string, string> error = new Dictionary<string, string> ();
					error.Add("status_message", "Not a valid email address");
					OnFailure(0, 1, JsonMapper.ToJson(error), null);
					return BlockReturn.Error;
				}
				// The call is asynchronous, so Run returns OK at once and the outcome arrives
				// later through OnSuccess or OnFailure.
				BrainCloudWrapper.GetBC().AuthenticationService.AuthenticateEmailPassword(user, p, create.RunAndGetBool(), OnSuccess, OnFailure, null);
			}
			else{
				Log(LogType.Error, "You are already authenticated with BrainCloud");
			}
			// Also reached when the player is already authenticated; in that case the block only
			// logs an error.
			return BlockReturn.OK;
		}
		private void OnSuccess(string response, object cbObject)
		{
			LoadSave.OnAuthenticated(user, response, cbObject);
			EventHandler.AuthSuccess(response, cbObject);
		}
		private void OnFailure (int status, int reasonCode, string response, object cbObject)
		{
			EventHandler.AuthError(status, reasonCode, response, cbObject);
		}
	}
}
