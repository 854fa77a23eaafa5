/*
 * Writes the project and product inputs of a calculation as nested paragraphs of text lines
 * through the static OutputManager. PrintProjectData and PrintProductData are the entry points.
 * Each casts its argument to the DORVADEX type and walks its parts in a fixed order, opening and
 * closing one paragraph per section. Program-specific details are left to subclasses through
 * abstract hooks, which the shared methods call inside the matching paragraph. These details are
 * the permanent and variable load values, material safety factors, extra project-area fields and
 * member data.
 */
using GALDAVO.Data;
using DORVADEX.Project;

namespace DORVADEX.CalcClasses
{
    public abstract class PrinterDORVADEX : CalculatorHelper.Printer
    {
        /// <summary>
        /// Hooks a subclass supplies; each is called while its parent section's paragraph is open,
        /// so whatever it adds lands inside that section.
        /// </summary>
        protected abstract void PrintLoadsValuePer(LoadsValue loadsValue);
        protected abstract void PrintLoadsValueVar(LoadsValue loadsValue);
        protected abstract void PrintMaterialPartialSafetyFactors(MaterialPartialSafetyFactors materialPartialSafetyFactors);
        protected abstract void PrintProjectAreaProgram(ProjectArea inputArea);
        protected abstract void PrintMemberData(Member member);

        public override void PrintProjectData(CalculatorHelper.Base inputData)
        {   
            // The cast throws InvalidCastException if the base data is not a BaseDORVADEX, so this
            // printer only works with that project type.
            BaseDORVADEX inputProject = (BaseDORVADEX)inputData;
            OutputManager.OutputManager.StartParagraph("PROJECT DATA:");
            OutputManager.OutputManager.AddTxtMessage("Program: " + inputData.program.ToUpper());
            // Sections appear in this order: loads, load safety factors, material safety factors,
            // project area; each opens and closes its own paragraph inside PROJECT DATA.
            PrintLoads(inputProject.loads);
            PrintLoadsPartialSafetyFactors(inputProject.safetyFactors.loadPartialSafetyFactors);
            PrintMaterialPartialSafetyFactors(inputProject.safetyFactors.materialPartialSafetyFactors);
            PrintProjectArea(inputProject.projectArea);
            OutputManager.OutputManager.EndParagraph();
            // A single-space line after the closed paragraph separates this block from whatever is
            // printed next.
            OutputManager.OutputManager.AddTxtMessage(" ");
        }

        protected void PrintLoads(Loads loads)
        {
            OutputManager.OutputManager.StartParagraph("Loads:");
            OutputManager.OutputManager.AddTxtMessage("Service Class: " + loads.serviceClass);
            OutputManager.OutputManager.AddTxtMessage("Loads Duration: " + loads.loadsDuration);
            // Permanent values print before variable ones, both inside the Loads paragraph.
            PrintLoadsValuePer(loads.permanent);
            PrintLoadsValueVar(loads.variable);
            OutputManager.OutputManager.EndParagraph();
        }

        protected void PrintLoadsPartialSafetyFactors(LoadsPartialSafetyFactors loadsPartialSafetyFactors)
        {
            OutputManager.OutputManager.StartParagraph("Loads partial safety factors");
            OutputManager.OutputManager.AddTxtMessage("Gammag: " + loadsPartialSafetyFactors.gammaG);
            OutputManager.OutputManager.AddTxtMessage("Gammaq: " + loadsPartialSafetyFactors.gammaQ);
            OutputManager.OutputManager.EndParagraph();
        }

        protected void PrintProjectArea(ProjectArea projectArea)
        {
            OutputManager.OutputManager.StartParagraph("Project area:");
            OutputManager.OutputManager.AddTxtMessage("Calculation type: " + projectArea.calculationType);
            OutputManager.OutputManager.AddTxtMessage("Predrill: " + projectArea.predrill.ToString());  
            // The subclass adds its own project-area lines after the two shared ones and before
            // the paragraph closes.
            PrintProjectAreaProgram(projectArea);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// The caller chooses the heading; member data from the subclass comes first, then the
        /// nested Material paragraph.
        /// </summary>
        protected void PrintMember(Member member, string title)
        {
            OutputManager.OutputManager.StartParagraph(title);
            PrintMemberData(member);
            PrintMaterial(member.material);
            OutputManager.OutputManager.EndParagraph();
        }

        protected void PrintMaterial(DORVADEX.Project.Material material)
        {
            OutputManager.OutputManager.StartParagraph("Material");
            OutputManager.OutputManager.AddTxtMessage("id: " + material.id);
            OutputManager.OutputManager.AddTxtMessage("Name: " + material.name);
            OutputManager.OutputManager.AddTxtMessage("Category: " + material.category);
            OutputManager.OutputManager.AddTxtMessage("Group: " + material.group);
            OutputManager.OutputManager.AddTxtMessage("rho_k: " + material.rho_k);
            OutputManager.OutputManager.AddTxtMessage("fvk: " + material.fvk);
            OutputManager.OutputManager.AddTxtMessage("fc_90k: " + material.fc_90k);
            OutputManager.OutputManager.EndParagraph();
        }

        protected void PrintProductData(CalculatorHelper.Product abstractProduct)
        {
            // Same cast rule as PrintProjectData: a product that is not a ProductDORVADEX throws
            // here.
            ProductDORVADEX product = (ProductDORVADEX)abstractProduct;
            OutputManager.OutputManager.StartParagraph("Product data:");
            PrintDiameter(product.screw_diam);
            PrintLength(product.screw_length);
            // The screw type is read from the dowel's head-type field, not from a separate product
            // field.
            PrintType(product.dowel.Screws_type_Head);
            PrintDowel(product.dowel);
            OutputManager.OutputManager.EndParagraph();
        }

        /// <summary>
        /// Opens no paragraph of its own, so its header and values go into the enclosing Product
        /// data paragraph, as do those of the length, type and dowel printers.
        /// </summary>
        private void PrintDiameter(Screw_diameter diameter)
        {
            OutputManager.OutputManager.AddTxtMessage("Diameter data:");
            OutputManager.OutputManager.AddTxtMessage("d: " + diameter.d);
            OutputManager.OutputManager.AddTxtMessage("def: " + diameter.d_eff);
            OutputManager.OutputManager.AddTxtMessage("d1: " + diameter.d1);
            OutputManager.OutputManager.AddTxtMessage("dh: " + diameter.dh);
            OutputManager.OutputManager.AddTxtMessage("dt: " + diameter.dt);
        }

        private void PrintLength(Screw_length length)
        {
            OutputManager.OutputManager.AddTxtMessage("Length data:");
            OutputManager.OutputManager.AddTxtMessage("l: " + length.l);
            OutputManager.OutputManager.AddTxtMessage("lg: " + length.lg);
            OutputManager.OutputManager.AddTxtMessage("lg2: " + length.lg2);
        }

        private void PrintType(Screws_Type type)
        {
            OutputManager.OutputManager.AddTxtMessage("Type:");
            OutputManager.OutputManager.AddTxtMessage("Name: " + type.GetName());
            OutputManager.OutputManager.AddTxtMessage("Type: " + type.type);
        }

        private void PrintDowel(Dowel dowel)
        {
            OutputManager.OutputManager.AddTxtMessage("Dowel: " + dowel.element);
        }
    }
}
