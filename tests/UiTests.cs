using System.Collections.Generic;
using Xunit;
using Zenvatix.Ccd.SimplHost;

namespace Tests
{
	public class UiTests : LinkTest
	{
		readonly List<string> _pressed = new List<string>();

		ActionButtonUiComponent Button(string name)
		{
			ActionButtonUiComponent button = new ActionButtonUiComponent();
			// The press callback records the button's own path, so tests can tell which button
			// fired.
			button.ButtonPressed = () => _pressed.Add(name);
			button.RegisterModule(name);
			return button;
		}

		static UiLayout Layout()
		{
			UiLayout layout = new UiLayout();
			layout.Initialise(8, "1.0", "Main", "s-1.2.2");
			return layout;
		}

		[Fact]
		public void StateIsKeptUntilTheLayoutJoinsThenSent()
		{
			Apartment(1, 100, "s-1.2.1");
			ActionButtonUiComponent button = Button("s-1.2.15");
			button.UpdateLabel("Lights");
			button.UpdateVisibilityState(1);
			// Before a layout exists, updates are held and nothing is sent.
			Assert.Empty(Sent());
			Layout();
			// When the layout joins, it sends the full held state in a fixed order: label, icon
			// (empty), visibility, enable. A visibility of 1 goes out as 1.
			Assert.Equal(new[] { "uistring 100 8 12 15 3 Lights", "uistring 100 8 12 15 4 ", "uibinary 100 8 12 15 1 1", "uibinary 100 8 12 15 2 0" }, Sent());
			button.UpdateEnableState(1);
			button.UpdateIcon("bulb");
			button.UpdateVisibilityState(2);
			// After joining, each update sends one line at once. A visibility of 2 goes out as 0.
			Assert.Equal(new[] { "uibinary 100 8 12 15 2 1", "uistring 100 8 12 15 4 bulb", "uibinary 100 8 12 15 1 0" }, Sent());
		}

		[Fact]
		public void ButtonsInsideGroupsReachTheLayoutAndAreAnnounced()
		{
			Apartment(1, 100, "s-1.2.1");
			Button("s-1.2.16.3").RegisterLinkedLayout("Kitchen Main");
			new UiButtonGroup().RegisterModule("s-1.2.16");
			Layout();
			// The button was registered before its group, and both reach the layout. A button
			// group sends only a visibility line for itself.
			Assert.Equal(new[] { "uibinary 100 8 12 16 1 0", "uistring 100 8 1216 3 3 ", "uistring 100 8 1216 3 4 ", "uibinary 100 8 1216 3 1 0", "uibinary 100 8 1216 3 2 0" }, Sent());
			Button("s-1.2.16.4");
			Sent();
			Receive("announce");
			// The linked layout name is announced lower-cased, and an unlinked button announces an
			// empty name.
			Assert.Equal(new[] { "component 100 8 12 16 buttonGroup ", "component 100 8 1216 3 actionButton kitchen main", "component 100 8 1216 4 actionButton " }, Sent()[2..]);
		}

		[Fact]
		public void OnlyAControlGroupTakesAGroup()
		{
			Apartment(1, 100, "s-1.2.1");
			UiLayout layout = Layout();
			UiButtonGroup buttons = new UiButtonGroup();
			buttons.RegisterModule("s-1.2.16");
			UiControlGroup controls = new UiControlGroup();
			controls.RegisterModule("s-1.2.17");
			new UiControlGroup().RegisterModule("s-1.2.16.1");
			new UiControlGroup().RegisterModule("s-1.2.17.1");
			// A button group takes no group as a child, while a control group takes one. The
			// layout reports three children.
			Assert.Equal(new[] { 0, 1, 3 }, new[] { buttons.ChildCount, controls.ChildCount, layout.ChildCount });
		}

		[Fact]
		public void PressesReachTheButtonTheyName()
		{
			Apartment(1, 100, "s-1.2.1");
			Layout();
			Button("s-1.2.15");
			new UiControlGroup().RegisterModule("s-1.2.16");
			Button("s-1.2.16.15");
			// Command 0 fires the press for the addressed button whether its value is 1 or 0.
			// Unknown index 99 and index 16, which names a group, fire nothing.
			Receive("uibinary 100 8 1216 15 0 1", "uibinary 100 8 12 15 0 0", "uibinary 100 8 12 99 0 1", "uibinary 100 8 12 16 0 1");
			Assert.Equal(new[] { "s-1.2.16.15", "s-1.2.15" }, _pressed);
		}
	}
}
