<%@ Page Language="C#" AutoEventWireup="true" Inherits="JW_teacher_SOLLAZO_Class_Student_SOLLAZO_Class_Student_dataview" %>
