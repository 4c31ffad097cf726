/*
 * Checks that an orphan scene is adopted only by a scene manager whose ID matches its own
 * reference.
 */
using Xunit;
using Zenvatix.Ccd.SimplHomeHost.Endpoints.Scene;
using Zenvatix.Ccd.SimplHost;

namespace Tests
{
	public class OrphanageTests : LinkTest
	{
		[Fact]
		public void AChildWaitsForTheParentWithItsIdAndAGoodType()
		{
			Apartment(1, 100, "1.2.1");
			new Scene().RegisterScene("Morning", 2, 7);
			new SecurityEndpoint().Initialise(7, "1.0", "Alarm", "1.2.2");
			// The security and scripted endpoints share ID 7 but are not scene managers, so they
			// leave the scene waiting.
			new ScriptedEndpoint().Initialise(7, "1.0", "Script", "1.2.3");
			SceneManagerEndpoint other = new SceneManagerEndpoint();
			other.CreateSceneManager(8, "1.0", "Other", "1.2.4");
			// Manager 8 has the wrong ID and takes nothing.
			Assert.Equal(0, other.ChildCount);
			SceneManagerEndpoint manager = new SceneManagerEndpoint();
			manager.CreateSceneManager(7, "1.0", "Scenes", "1.2.5");
			// The matching manager adopts the waiting scene on creation.
			Assert.Equal(1, manager.ChildCount);
		}

	}
}
