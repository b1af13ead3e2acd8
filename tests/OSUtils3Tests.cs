/*
 * Checks that IsNonUserInteractive returns 1 when Environment.UserInteractive is false, and 0 when
 * it is true.
 */
using System;
using Xunit;

namespace Priveren.InstallUtils.Tests
{
	public class OSUtils3Tests
	{
		[Fact]
		public void IsNonUserInteractiveIsTheInverseOfUserInteractive()
		{
			Assert.Equal(Environment.UserInteractive ? 0 : 1, new OSUtils().IsNonUserInteractive());
		}
	}
}
