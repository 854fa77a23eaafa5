using System;
using System.IO;
using GARVEDOR.Project;
using Xunit;

namespace Tests
{
    public class GarvedorTests
    {
        [Fact]
        public void WnpProjectSavedOpensBack()
        {
            Base project = new Base { platesType = PlatesType.POST_BASE, connectionType = ConnectionType.WOOD_TO_GROUND, splittingCheck = true, circular = true };
            project.loads.duration = LoadDuration.SHORT_TERM;
            project.loads.serviceClass = 3;
            project.loads.gammaFactors.GammaMc1 = 2.5;
            project.loads.partialSafetyFactors.yq = 1.6;
            project.loads.permanentLoads.postBaseLoads.F1 = 12;
            project.loads.variableLoads.postBaseLoads.H2 = 4.5;
            project.projectNote.projectName = "Barn";
            project.secondMember = new Member { width = 140, height = 160, material = new Material(4, "GL24h", 385, "Lib_W_GL") };

            string file = Path.GetTempFileName() + ".wnp";
            try
            {
                Assert.True(project.Save(file));
                Base opened = new Base();
                Assert.True(opened.Load(file));

                Assert.Equal(PlatesType.POST_BASE, opened.platesType);
                Assert.Equal(ConnectionType.WOOD_TO_GROUND, opened.connectionType);
                Assert.True(opened.splittingCheck && opened.circular);
                Assert.Equal(LoadDuration.SHORT_TERM, opened.loads.duration);
                Assert.Equal(3, opened.loads.serviceClass);
                Assert.Equal(2.5, opened.loads.gammaFactors.GammaMc1);
                Assert.Equal(1.6, opened.loads.partialSafetyFactors.yq);
                Assert.Equal(12, opened.loads.permanentLoads.postBaseLoads.F1);
                Assert.Equal(4.5, opened.loads.variableLoads.postBaseLoads.H2);
                Assert.Equal("Barn", opened.projectNote.projectName);
                Assert.Equal(140, opened.secondMember.width);
                Assert.Equal((4, "GL24h", 385.0, "Lib_W_GL"), (opened.secondMember.material.ID, opened.secondMember.material.name, opened.secondMember.material.rhok, opened.secondMember.material.library));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
